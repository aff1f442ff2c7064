using System.Collections;
using UnityEngine;

/// <summary>
/// The player's touch on the space street kitchen, on the pattern of fish and chips: a tap on a
/// dish's chunk cooks it in the first empty pan of its row (0-3 star steak, 4-7 grilled space
/// crab, 8-11 astro burrito), a tap on the plate chunk puts a plate on a slab, and the cooked dish
/// and the sides (rance sauce, space salad, white rice) are dragged onto it; the plate, the
/// neutron zing, the space kebab and the churros are dragged to a customer. Level 1's tutorial
/// (IsSpaceStreetGamePlayBoardingDone) leads through the first star steak step by step.
/// </summary>
public partial class SpaceStreetKitchenManager : MonoBehaviour {
    #region TOUCH

    /*
     *	Function for Mouse down
     */
    public void OnMouseDownCustom() {
        playPlatePutDownSound = false;
        shouldPlaySFX = false;
        if (resultScreen.activeSelf)
            return;

        isObjScaled = false;

        /*
         *	Item selection is done here; OnMouseDragCustom and OnMouseUpCustom move and drop what was selected.
         */
        Global.isTapped = true;
        // The physics raycast from the camera picks the tapped collider, so every tappable station
        // needs a 3D collider with the exact name tested below.
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit rhit;
        if (Physics.Raycast(mouseRay, out rhit)) {
            // Kept until release: the refill popup opens only if both the press and the release
            // land on the refill button.
            if (rhit.collider.gameObject.name.Equals("TessaractChurrosRefillButton")) {
                isRefillButtonPressed = true;
            }

            // The background overlay blocks all kitchen input while it is shown.
            if (rhit.collider.gameObject.name.Equals("BG Overlay")) {
                return;
            }

            /*
             *	Disables refill popup if clicked elsewhere
             */
            if (!rhit.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                InGameState.instance.DisableRefillPopupNotPurchased();
            }

            /*
             *	If can't go to Customer and Appliance /when customer is going at the time
             */
            if (!GameManager.canGoInside && !rhit.collider.gameObject.name.Equals("Coin_Gold"))
                return;

            if (selectedObject == null) {
                if (rhit.collider.gameObject.name.Equals("Coin_Gold")) {
                    if (!OnBoarding.instance.onBoardingPlaying) {
                        CollectCoin(rhit.collider.gameObject);
                    }
                }

                switch (inputType) {
                case InputType.SelectAndPut:
                    // Names containing "Plate" are the slabs' plates. "PlateChunk" is the stack that
                    // hands out new plates, and it is handled separately.
                    if (rhit.collider.gameObject.name.Contains("Plate") && !rhit.collider.gameObject.name.Contains("PlateChunk")) {
                        // In the tutorial the plate is taken only to serve the star steak.
                        if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakToCustomer) {
                            // A slab plate can be picked up only if it holds something, either a
                            // recorded sprite name or a visible sprite.
                            if (!string.IsNullOrEmpty(rhit.collider.transform.GetChild(0).GetComponent<ProductManager>().spriteName) || rhit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null) {
                                rhit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                SelectItemFromSlab(rhit.collider.transform.GetChild(0));
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals("PlateChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel)) {
                        // Activate the tap on Plate onboarding popup
                        if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnSpacePlate) {
                            ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
                            int slabCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
                            // A new plate goes to the first active, empty and unlocked slab. Its price
                            // is the plate appliance's capacity entry for the current level (appliance
                            // 3, whose level picks the plate chunk).
                            for (int i = 0; i < slabCapacity; i++) {
                                if (slab[i].gameObject.activeSelf) {
                                    Transform t = slab[i].transform;
                                    bool isEmpty = t.GetComponent<PlateDetails>().isEmpty;
                                    bool isUnlocked = t.GetComponent<PlateDetails>().isUnlocked;
                                    if (isEmpty && isUnlocked) {
                                        t.GetComponent<PlateDetails>().isEmpty = false;
                                        t.Find("Item").GetComponent<SpriteRenderer>().enabled = true;
                                        t.Find("Item").GetComponent<SpriteRenderer>().sprite = rhit.collider.gameObject.GetComponent<SpriteRenderer>().sprite;
                                        t.Find("Item").GetComponent<ProductManager>().canPutIngredients = true;

                                        int upgradeLevel1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
                                        t.Find("Item").GetComponent<ProductManager>().productPrice = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[upgradeLevel1];
                                        SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                                        break;
                                    }
                                }
                            }
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnSpacePlate) {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnSpacePlate);
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dragStarSteakOnPlate);
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals("StarSteakChunk_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel)) {
                        // Tap on star steak onboarding popup
                        if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnStarSteak) {
                            // Star steak cooks in pans 0 to 3, as many as the star steak pans' capacity.
                            PutInPan(0, 1, 0, "StarSteak", fryingPanStarSteakCombination);
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnStarSteak) {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tapOnStarSteak);
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.waitForStarSteakToCook);
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals("GrilledSpaceCrabChunk_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            // Grilled space crab cooks in pans 4 to 7, as StartGameplay opens them.
                            PutInPan(4, 5, 1, "GrilledSpaceCrab", fryingPanGrilledSpaceCrabCombination);
                        }
                    } else if (rhit.collider.gameObject.name.Equals("AstroBurritoChunk_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel)) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            // Astro burrito cooks in pans 8 to 11.
                            PutInPan(8, 6, 2, "AstroBurrito", fryingPanAstroBurritoCombination);
                        }
                    } else if (rhit.collider.gameObject.name.Equals("RanceSauce_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel)
                        || rhit.collider.gameObject.name.Equals("SpaceSalad_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel)
                        || rhit.collider.gameObject.name.Equals("WhiteRiceWithChopStick_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel)) {
                        // Sides selection
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            // The side is picked up as a copy of the tapped scoop (element 1 of its
                            // chunk); the bowl under it (element 0) is hidden until the scoop is used
                            // or brought back.
                            selectedObject = Instantiate(rhit.collider.gameObject, rhit.collider.transform.position, Quaternion.identity);
                            rhit.collider.transform.parent.GetComponent<SpriteRenderer>().enabled = false;
                            scaleX = selectedObject.transform.localScale.x;
                            scaleY = selectedObject.transform.localScale.y;
                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                        }
                    } else if (IsCookedDish(rhit.collider.gameObject) || rhit.collider.gameObject.name.EndsWith("_Burnt")) {
                        // In the tutorial the cooked star steak is taken to put it on the plate.
                        if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakOnPlate) {
                            // A cooked or burnt dish is moved itself rather than copied. itemPos keeps
                            // the spot it came from so it can be sent back.
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            itemPos = rhit.collider.transform.position;
                            selectedObject = rhit.collider.gameObject;
                            scaleX = rhit.collider.transform.localScale.x;
                            scaleY = rhit.collider.transform.localScale.y;

                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                            if (selectedObject.transform.parent != null) {
                                // isIngredientInHand stops the pan's clock while the dish is held. A
                                // dish lifted from storage instead hides the storage's second child.
                                if (rhit.collider.transform.parent.GetComponent<FryingPanDetails>()) {
                                    rhit.collider.transform.parent.GetComponent<FryingPanDetails>().isIngredientInHand = true;
                                } else if (selectedObject.transform.parent.name.Contains("Storage")) {
                                    selectedObject.transform.parent.GetChild(1).gameObject.SetActive(false);
                                }
                            }
                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                        }
                    } else if (rhit.collider.gameObject.name.Contains("DustBin")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            HandleDustBin();
                        }
                    } else if (rhit.collider.gameObject.name.Equals("Main Beverage")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            Transform t = rhit.collider.transform;
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            // The neutron zing is copied for dragging and the copy gets product ID
                            // 649. The original stays hidden as itemSelected until it is delivered
                            // or returned.
                            selectedObject = Instantiate(t.gameObject, t.position, Quaternion.identity);
                            scaleX = selectedObject.transform.localScale.x;
                            scaleY = selectedObject.transform.localScale.y;
                            selectedObject.name = "Main Beverage";
                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                            selectedObject.GetComponent<ProductDetails>().ID = 649;
                            itemSelected = t.gameObject;
                            itemSelected.transform.position = t.position;
                            itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                            if (t.transform.parent != null) {
                                // Child 2 of the dispenser and its "Shadow" are hidden while the glass
                                // is held, and put back by EnableItem or OnMouseUpCustom1.
                                t.transform.parent.GetChild(2).gameObject.SetActive(false);
                                if (t.transform.parent.Find("Shadow") != null) {
                                    t.transform.parent.Find("Shadow").gameObject.SetActive(false);
                                }
                            }

                            isItemSelected = true;
                            canMatchWithCustomers = true;
                            SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_SELECT);
                        }
                    } else if (rhit.collider.gameObject.name.Contains("Appetizer") && !rhit.collider.gameObject.name.Contains("Raw")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            // The kebab on its plate is copied for dragging; it keeps the product ID
                            // the fryer gave it.
                            Transform t = rhit.collider.transform;
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            selectedObject = Instantiate(t.gameObject, t.position, Quaternion.identity);
                            scaleX = selectedObject.transform.localScale.x;
                            scaleY = selectedObject.transform.localScale.y;
                            selectedObject.name = "Appetizer";
                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                            itemSelected = t.gameObject;
                            itemSelected.transform.position = t.position;
                            itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                            isItemSelected = true;
                            canMatchWithCustomers = true;
                            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                        }
                    } else if (rhit.collider.gameObject.name.Equals("Appetizer_Raw")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            // The raw kebabs start the fryer (PotatoWedgesManager's space kebab); their
                            // collider is off until the kebabs are done.
                            PotatoWedgesManager.instance.StartNow();
                        }
                    } else if (rhit.collider.gameObject.name.Equals("SpecialItem Parent")) {
                        if (!OnBoarding.instance.onBoardingPlaying && Global.TessaractChurrosCount != 0) {
                            // The next churros are taken from the end of the tray, at childCount minus
                            // the churros left. With 6 children and 4 left, this is child 2.
                            int childIndex = rhit.collider.transform.childCount - Global.TessaractChurrosCount;
                            if (childIndex < 0) {
                                childIndex = 0;
                            }
                            Transform t = rhit.collider.transform.GetChild(childIndex);
                            // Product ID 674 marks the churros, the special item CheckProduct pays for
                            // only when it was ordered; they sell at the churros' upgrade price.
                            ProductUpgrade churrosUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2];
                            t.GetComponent<ProductDetails>().ID = 674;
                            t.GetComponent<ProductDetails>().price = churrosUpgrade.price[churrosUpgrade.upgradeLevel];
                            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            selectedObject = Instantiate(t.gameObject, t.position, Quaternion.identity);
                            scaleX = selectedObject.transform.localScale.x;
                            scaleY = selectedObject.transform.localScale.y;
                            selectedObject.name = "SpecialItem2";
                            SpecialItem2.instance.selectedPeace = t;
                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                            SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                            itemSelected = t.gameObject;
                            itemSelected.transform.position = t.position;
                            itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                            // The shadow under the picked churros is hidden and the next one's shown,
                            // unless this was the last slot.
                            SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(false);
                            if (childIndex < SpecialItem2.instance.shadowObj.Length - 1) {
                                SpecialItem2.instance.shadowObj[childIndex + 1].gameObject.SetActive(true);
                            }
                            isItemSelected = true;
                            canMatchWithCustomers = true;
                        }
                    }
                    break;
                }
            }
        }

        if (selectedObject != null) {
            // The neutron zing, the kebab and the churros take their delivery sprite from the
            // product upgrade level when picked up, so the dragged copy looks like what will be
            // served.
            switch (selectedObject.name) {
            case "Main Beverage":
                selectedObject.GetComponent<SpriteRenderer>().sprite = neutronZingDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                break;
            case "Appetizer":
                selectedObject.GetComponent<SpriteRenderer>().sprite = spaceKababDelivarySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel];
                break;
            case "SpecialItem2":
                selectedObject.GetComponent<SpriteRenderer>().sprite = tessaractChurrosDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                break;
            }
            if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)")) {
                // A dragged plate is drawn at sorting order 18, with its active dish and sides at
                // 19 so they stay on top of it.
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                for (int i = 0; i < selectedObject.transform.childCount; i++) {
                    if (selectedObject.transform.GetChild(i).gameObject.activeSelf) {
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 19;
                    }
                }
            }
        }

        // The flag is put back to true so the next gesture starts from the no-delivery state.
        wrongDelivery = true;
        if (selectedObject != null) {
            // destinationPos is where TraverseBack returns the object if it is dropped somewhere
            // invalid.
            destinationPos = selectedObject.transform.position;
            if (selectedObject.GetComponent<SpriteRenderer>()) {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
            }
        }
    }

    /// <summary>
    /// The bill's coin: its amount and XP go to the level, its place is freed and its customer
    /// marked as paid. Coins picked up in seat order 0, 1, 2, 3 complete the left-to-right mission.
    /// </summary>
    void CollectCoin(GameObject coinObj) {
        Transform target = coinObj.transform.parent;
        CoinValue coinValue = coinObj.GetComponent<CoinValue>();
        GenerateCollectableCoins.instance.isMenuHUD = false;
        // The four coin spots C1 to C4 all spawn 10 fly-to-HUD coins. The amount actually awarded
        // comes from CoinValue.amount below.
        if (target.name.Equals("C1") || target.name.Equals("C2") || target.name.Equals("C3") || target.name.Equals("C4")) {
            GenerateCollectableCoins.instance.GenerateCoinsInGame(10, coinObj.transform.position, targetPosForCollectable.position);
        }

        // playing SFX
        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++) {
            // The coin is matched to its seat by the parent transform. A coin whose seat is not
            // listed in placeDetails gives nothing.
            if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == target) {
                GameManager.coinsCollected += coinValue.amount;
                PlayerExperience.PX += coinValue.XP;
                Global.totalXPEarned += coinValue.XP;
                if (coinValue.placeID == coinIndex + 1) {
                    coinIndex = coinValue.placeID;
                } else {
                    coinIndex = -1;
                }
                if (coinIndex == 3) {
                    Global.isCollectMoneyOf4PeopleFromLeftToRight = true;
                    MissionSystemManager.instance.CheckMissions();
                }
                //Calculate XP
                PlayerExperience.CalculatePlayerExperience();
                // This frees the seat for the next customer and marks the coin as collected so
                // that customer's record is closed.
                CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = target;
                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;
                // Zeroing the amount and placeID stops a disabled coin being counted again by
                // CheckAllCoinsCollected.
                coinValue.amount = 0;
                coinValue.placeID = -1;
                coinObj.SetActive(false);
                if (coinObj.transform.GetChild(0).gameObject.activeSelf) {
                    coinObj.transform.GetChild(0).gameObject.SetActive(false);
                }

                // To reset customer index in placeDetails
                CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;
                break;
            }
        }
    }

    /// <summary>
    /// A tap on a dish's chunk puts the dish into the first active, empty pan of its row: from
    /// firstPan, as many pans as the row's appliance holds (StartGameplay opens them the same way).
    /// The dish shows the raw sprite of its ingredient's level and is named "...Cooking" until it
    /// is done.
    /// </summary>
    void PutInPan(int firstPan, int applianceIndex, int ingredientIndex, string dishName, FryingPanIngredientsCombinations[] combination) {
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[applianceIndex];
        int capacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
        // Clearing wrongDelivery keeps the fallback sounds of this tap from playing over the
        // pickup sounds.
        wrongDelivery = false;
        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
        for (int j = firstPan; j < firstPan + capacity; j++) {
            if (fryingPan[j].gameObject.activeSelf) {
                FryingPanDetails panDetails = fryingPan[j].GetComponent<FryingPanDetails>();
                if (panDetails.IsEmpty && panDetails.IsUnlocked) {
                    panDetails.IsEmpty = false;
                    panDetails.enabled = true;
                    fryingPan[j].GetChild(0).gameObject.SetActive(true);
                    fryingPan[j].GetChild(0).gameObject.name = dishName + "Cooking";
                    fryingPan[j].GetChild(0).GetComponent<SpriteRenderer>().sprite = combination[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredientIndex].upgradeLevel].sprite[0];
                    panDetails.startNow();
                    break;
                }
            }
        }
    }

    /*
     * Function for Mouse Drag
     */
    public void OnMouseDragCustom() {
        if (resultScreen.activeSelf || !GameManager.canGoInside)
            return;
        switch (inputType) {
        case InputType.SelectAndPut:
            if (selectedObject != null) {
                mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                // offsetY raises the object above the finger so it stays in view. StartGameplay sets
                // it to 7% of the screen height on phones and 3.5% on tablets.
                mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                // The object follows the pointer only after the pointer has left the press point.
                if (mousePositionMoved1 != mousePositionPressed) {
                    moved = true;
                    shouldPlaySFX = true;
                    Vector3 pos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                    selectedObject.transform.position = new Vector3(pos.x, pos.y, pos.z);
                    if (selectedObject.GetComponent<SpriteRenderer>()) {
                        // A held product (plate, drink, kebab, churros) is drawn above the counter;
                        // a dish or a side at the level of the dragged things.
                        selectedObject.GetComponent<SpriteRenderer>().sortingOrder = isItemSelected ? 18 : 14;
                    }
                }

                // Reset the original scale of customer
                ResetCustomerOrderScale();

                // The dustbin shows its open lid only while a forward ray from the dragged object
                // hits its collider.
                RaycastHit hit;
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit)) {
                    if (hit.collider.name.Equals("DustBin")) {
                        dustbin.transform.Find("open").gameObject.SetActive(true);
                        dustbin.transform.Find("close").gameObject.SetActive(false);
                    } else {
                        dustbin.transform.Find("open").gameObject.SetActive(false);
                        dustbin.transform.Find("close").gameObject.SetActive(true);
                    }
                }

                // For a cooked dish or a side, a plate that does not hold it yet is enlarged by 0.05
                // above its resting scale to show it will take the drop.
                if (IsCookedDish(selectedObject) || IsSide(selectedObject.name)) {
                    RaycastHit hit2;
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2)) {
                        for (int i = 0; i < slab.Length; i++) {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                        if (hit2.collider.gameObject.name.Contains("Plate") && !hit2.collider.gameObject.name.Contains("PlateChunk")) {
                            if (!hit2.collider.transform.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID)) {
                                hit2.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.05f, platesOrignalScale + 0.05f, hit2.collider.gameObject.transform.localScale.z);
                            }
                            scaledPlatformPlate = hit2.collider.gameObject.transform;
                        }
                    }
                }

                /*
                 *	For scaling customer
                 */
                RaycastHit hit3;
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit3)) {
                    if (hit3.collider.gameObject.name.Contains("Customer")) {
                        // Every customer is put back to its original scale before one is enlarged,
                        // so at most one customer is highlighted at a time.
                        ResetCustomerOrderScale();
                        for (int i = 0; i < scaleCustomers.Length; i++) {
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                        }
                        scaledObj = CheckProductDelivery(hit3.collider.gameObject.transform, selectedObject.transform);
                        if (scaledObj != null && scaledObj.isScaleCustomer) {
                            // "CustomerN" is scaleCustomers[N - 1].
                            for (int i = 0; i < scaleCustomers.Length; i++) {
                                if (hit3.collider.gameObject.name.Equals("Customer" + (i + 1))) {
                                    scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX + 0.035f, scaleCustomers[i].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers[i].customerobj;
                                }
                            }
                        }
                    } else if (scaledObj != null) {
                        if (scaledObj.objTransform != null) {
                            scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                            ResetCustomerOrderScale();
                            if (customerScaledObj != null) {
                                for (int i = 0; i < scaleCustomers.Length; i++) {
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
    public void OnMouseUpCustom() {
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);
        Global.isTapped = false;
        switch (inputType) {
        case InputType.SelectAndPut:
            // moved is set only by a drag that left the press point, so a tap with no movement goes
            // to the else branch and never drops anything.
            if (moved) {
                // The drop target is found under the dragged object (offsetY above the finger), from
                // z -5 up to 5 units forward.
                Vector3 origin = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
                if (Physics.Raycast(origin, Vector3.forward, out hit1, 5.0f)) {
                    if (!hit1.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    if (isRefillButtonPressed && hit1.collider.gameObject.name.Equals("TessaractChurrosRefillButton")) {
                        OpenRefillPopup();
                    }

                    if (hit1.collider.gameObject.name.Contains("Plate") && !hit1.collider.gameObject.name.Contains("PlateChunk")) {
                        if (selectedObject != null) {
                            ProductManager pm = hit1.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>();

                            // A burnt dish is never put on a plate.
                            if (!isItemSelected && !selectedObject.name.EndsWith("_Burnt")) {
                                if (selectedObject.GetComponent<IngredientDetails>() != null
                                    && !pm.ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID)
                                    && pm.canPutIngredients == true) {
                                    PutSelectedToTarget(hit1.collider.transform);
                                    // The star steak on its plate: the tutorial asks to serve it.
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakOnPlate && pm.productID == 650) {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dragStarSteakOnPlate);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dragStarSteakToCustomer);
                                    }
                                } else {
                                    shouldMove = true;
                                }
                            } else if (selectedObject != null) {
                                shouldMove = true;
                            }
                        }
                    } else if (hit1.collider.gameObject.name.Contains("Customer")) {
                        Transform t = hit1.collider.transform;
                        MoveCustomer mc = t.GetComponent<MoveCustomer>();
                        if (!mc.isComing && !mc.isGoing && canMatchWithCustomers) {
                            if (selectedObject.GetComponent<ProductManager>() != null || selectedObject.GetComponent<ProductDetails>() != null) {
                                CheckProduct(t, itemSelected.transform);
                            }
                        }
                        canMatchWithCustomers = false;
                        if (!matched) {
                            if (selectedObject != null) {
                                checkWithPlate = false;
                                resetSelected();
                            }
                        } else {
                            EnableItem();

                            ResetCustomerOrderScale();
                            // Serving the star steak ends the level 1 tutorial: its hint goes (which
                            // switches the tutorial off) and the customers' clock goes on from the
                            // level time it stopped at.
                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.dragStarSteakToCustomer) {
                                Global.IsSpaceStreetGamePlayBoardingDone = true;
                                CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dragStarSteakToCustomer);
                            }
                        }
                        matched = false;
                    } else if (hit1.collider.gameObject.name.Contains("Storage")) {
                        // Only a cooked dish goes into the food warmer.
                        if (selectedObject != null && IsCookedDish(selectedObject)) {
                            PutInStorage(hit1.collider.transform);
                        } else {
                            shouldMove = true;
                        }
                    } else if (hit1.collider.gameObject.name.Contains("DustBin")) {
                        HandleDustBin();
                    } else if (selectedObject != null) {
                        checkWithPlate = false;
                        resetSelected();
                    }
                } else if (selectedObject != null) {
                    // Dropped on nothing: the item slides back.
                    checkWithPlate = false;
                    resetSelected();
                }
            } else {
                EnableItem();
                Ray ray2 = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit2;
                if (Physics.Raycast(ray2, out hit2)) {
                    if (!hit2.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    if (isRefillButtonPressed && hit2.collider.gameObject.name.Equals("TessaractChurrosRefillButton")) {
                        OpenRefillPopup();
                    }
                }

                if (selectedObject != null) {
                    checkWithPlate = false;
                    resetSelected();
                }
            }
            break;
        }
        moved = false;
        matched = false;
        isRefillButtonPressed = false;

        // When no churros are left, the refill button is shown and the first tray shadow is
        // hidden. This runs after every release, whatever was dragged.
        if (Global.TessaractChurrosCount <= 0) {
            if (!refillSpecialItem.activeSelf) {
                refillSpecialItem.SetActive(true);
                InGameState.instance.ComputeSize();
            }
            SpecialItem2.instance.shadowObj[0].SetActive(false);
        }

        for (int i = 0; i < slab.Length; i++) {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }

        // This achievement check runs on every release, because a drag release is the only regular
        // point where this controller checks play time.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);

        // TraverseBack slides the object back and then calls OnMouseUpCustom1. Starting it here,
        // instead of restoring at once, is what gives the return animation.
        if (shouldMove) {
            shouldMove = false;
            StartCoroutine(TraverseBack());
        }
    }

    /// <summary>
    /// The refill popup for the churros, priced from refillCostTessaractChurros at the churros'
    /// upgrade level.
    /// </summary>
    void OpenRefillPopup() {
        InGameState.instance.refillPopup.SetActive(true);
        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
        InGameState.instance.refillButton.SetActive(true);
        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
        refillSpecialItem.SetActive(false);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    /// <summary>
    /// A cooked dish dropped on a food warmer slot: the slot's child 0 takes the dish (its
    /// ingredient ID, price and XP at the dish's ingredient level) and the slot's collider goes off
    /// until the dish is taken out. The pan the dish came from is emptied; a dish moved from
    /// another slot frees that slot.
    /// </summary>
    void PutInStorage(Transform t) {
        t.GetComponent<BoxCollider>().enabled = false;
        GameObject ing = t.GetChild(0).gameObject;
        ing.SetActive(true);
        ing.name = selectedObject.name;
        int id = selectedObject.GetComponent<IngredientDetails>().ID;
        ing.GetComponent<IngredientDetails>().ID = id;
        // Dish IDs 106, 107 and 108 are the ingredient upgrades 0, 1 and 2 (star steak, grilled
        // space crab, astro burrito).
        IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[id - 106];
        ing.GetComponent<IngredientDetails>().price = ingredientUpgrades.price[ingredientUpgrades.upgradeLevel];
        ing.GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[id];
        ing.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<SpriteRenderer>().sprite;
        SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
        /* To Reset */
        if (selectedObject.transform.parent.GetComponent<FryingPanDetails>()) {
            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
        } else if (selectedObject.transform.parent.name.Contains("Storage")) {
            selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
            selectedObject.GetComponent<IngredientDetails>().ID = -1;
            selectedObject.GetComponent<IngredientDetails>().price = 0;
            selectedObject.name = "Cooked Ingredients";
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
        } else if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>()) {
            // A dish from the auto cooker keeps its sprite and its pan cooks again (dish IDs 106-108 are pans 0-2).
            AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(selectedObject.GetComponent<IngredientDetails>().ID - 106);
        }
        selectedObject.transform.position = itemPos;
        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
        selectedObject.SetActive(false);
        scaleX = 0;
        scaleY = 0;
        doScale = true;
        selectedObject = null;
    }

    /// <summary>
    /// This is the second half of a release, reached after TraverseBack. It puts every source slot,
    /// bowl and shadow back as it was, then handles the drop again with the restore-style put and
    /// reset methods.
    /// </summary>
    public void OnMouseUpCustom1() {
        // Clearing doScale here stops SpaceStreetKitchenManagerUpdate from rescaling the object
        // while it is being returned.
        doScale = false;

        if (itemSelected != null) {
            if (itemSelected.transform.name.Equals("Item")) {
                itemSelected.SetActive(true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (itemSelected.name.Equals("Main Beverage")) {
                if (itemSelected.transform.parent != null) {
                    itemSelected.transform.parent.GetChild(2).gameObject.SetActive(true);
                    if (itemSelected.transform.parent.Find("Shadow") != null) {
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
                        SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                    }
                }
            }
        }

        if (selectedObject != null) {
            /*
             *	Play SFX When a dish is placed back around the storage container
             */
            if (IsCookedDish(selectedObject)) {
                if (selectedObject.transform.parent != null && selectedObject.transform.parent.GetComponent<StorageDetails>()) {
                    selectedObject.transform.parent.GetChild(1).gameObject.SetActive(true);
                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
                }
            }

            if (IsSide(selectedObject.name)) {
                SideBowl(selectedObject.name).GetComponent<SpriteRenderer>().enabled = true;
            }

            /*
             *	Reset the plate scale
             */
            for (int i = 0; i < slab.Length; i++) {
                slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
            }

            /*
             * To reset the scale of normal objects
             */
            if (scaledObj != null) {
                if (scaledObj.objTransform != null) {
                    scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    scaledObj = null;
                }
            }

            // The held object is sorted by its component before the early return below, so the
            // sound choice later in this method knows whether a plate, an ingredient or a product
            // was dropped.
            GameObject prevScaledObj = null;
            GameObject selectedObj = null;
            GameObject ourIngredinetBtn = null;
            if (selectedObject.GetComponent<ProductManager>()) {
                prevScaledObj = selectedObject;
            } else if (selectedObject.GetComponent<IngredientDetails>()) {
                ourIngredinetBtn = selectedObject;
            } else if (selectedObject.GetComponent<ProductDetails>()) {
                selectedObj = selectedObject;
            }

            // A result screen or a customer walking in or out cancels the drop. The restoring steps
            // above have already run.
            if (resultScreen.activeSelf || !GameManager.canGoInside)
                return;

            switch (inputType) {
            case InputType.SelectAndPut:
                // After the slide back the object sits where it was picked up, so what is under it
                // is its own source: the item goes back there.
                if (moved) {
                    Vector3 origin = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);

                    if (Physics.Raycast(origin, Vector3.forward, out hit1, 5.0f)) {
                        if (hit1.collider.gameObject.name.Equals("BG Overlay")) {
                            return;
                        }
                        if (hit1.collider.gameObject.name.Contains("Plate") && !hit1.collider.gameObject.name.Contains("PlateChunk")) {
                            if (!isItemSelected) {
                                PutSelectedToTarget1(hit1.collider.transform);
                            } else {
                                itemSelected.SetActive(true);
                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                itemSelected = null;
                                isItemSelected = false;
                                DestroySelected();
                            }
                        } else if (hit1.collider.gameObject.name.Contains("Customer")) {
                            Transform t = hit1.collider.transform;
                            MoveCustomer mc = t.GetComponent<MoveCustomer>();
                            if (!mc.isComing && !mc.isGoing && canMatchWithCustomers) {
                                CheckProduct(t, itemSelected.transform);
                            }
                            canMatchWithCustomers = false;
                            if (!matched) {
                                if (isItemSelected) {
                                    itemSelected.SetActive(true);
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                isItemSelected = false;
                                if (selectedObject != null) {
                                    resetSelected1();
                                }
                            } else {
                                ResetCustomerOrderScale();
                                for (int i = 0; i < scaleCustomers.Length; i++) {
                                    scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                    customerScaledObj = null;
                                }
                            }
                            matched = false;
                        } else if (hit1.collider.gameObject.name.Contains("DustBin")) {
                            HandleDustBin();
                        } else {
                            resetSelected1();
                            ShowSelectedAgain();
                        }
                    } else {
                        resetSelected1();
                        ShowSelectedAgain();
                    }
                } else {
                    // With no drag, the copy is thrown away and the original is shown again.
                    resetSelected1();
                    ShowSelectedAgain();
                }
                break;
            }

            moved = false;
            matched = false;

            if (Global.TessaractChurrosCount <= 0) {
                if (!refillSpecialItem.activeSelf) {
                    refillSpecialItem.SetActive(true);
                }
                InGameState.instance.ComputeSize();
                SpecialItem2.instance.shadowObj[0].SetActive(false);
            }

            // Fallback sounds play only when nothing counted as a delivery, because a delivery
            // clears wrongDelivery.
            if (prevScaledObj != null && wrongDelivery && playPlatePutDownSound) {
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
            }
            if (selectedObj != null && wrongDelivery) {
                switch (selectedObj.GetComponent<ProductDetails>().ID) {
                case 648:
                case 674:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
                case 649:
                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                    break;
                }
            }
            if (ourIngredinetBtn != null && wrongDelivery && shouldPlaySFX && IsSide(ourIngredinetBtn.name)) {
                SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            }
            // These flags apply to a single gesture and are cleared so the next press starts fresh.
            shouldPlaySFX = false;
            wrongDelivery = true;
            playPlatePutDownSound = false;
        }
    }

    /// <summary>
    /// The product the player let go of (plate, drink, kebab or churros) shows again where it was,
    /// with the churros tray's shadow under the next churros.
    /// </summary>
    void ShowSelectedAgain() {
        if (isItemSelected) {
            isItemSelected = false;
            canMatchWithCustomers = false;

            if (itemSelected.name.Contains("Churros")) {
                ShowChurrosShadow();
                SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            }

            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected.SetActive(true);
            itemSelected = null;
        }
        canMatchWithCustomers = false;
    }

    /*
     * Function to enable the item
     */
    public void EnableItem() {
        // Puts the hidden source item back: plate, glass's tray and shadow or the churros' shadow.
        // It then clears the selection.
        if (itemSelected != null) {
            if (itemSelected.transform.name.Equals("Item")) {
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            if (itemSelected.name.Equals("Main Beverage")) {
                if (itemSelected.transform.parent != null) {
                    itemSelected.transform.parent.GetChild(2).gameObject.SetActive(true);
                    if (itemSelected.transform.parent.Find("Shadow") != null) {
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
                    }
                }
            }
            if (itemSelected.name.Contains("Churros")) {
                ShowChurrosShadow();
                SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            }

            itemSelected.SetActive(true);
            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected = null;
        }
        isItemSelected = false;
    }

    /// <summary>
    /// The churros tray's shadow goes back under the next churros: index total slices minus
    /// churros left, clamped at 0, and the one after it is hidden.
    /// </summary>
    void ShowChurrosShadow() {
        int childIndex = Global.totalCakeSlices - Global.TessaractChurrosCount;
        if (childIndex < 0) {
            childIndex = 0;
        }
        SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(true);
        if (childIndex < SpecialItem2.instance.shadowObj.Length - 1) {
            SpecialItem2.instance.shadowObj[childIndex + 1].gameObject.SetActive(false);
        }
    }

    /*
     *	Select Item From Slab Functionality
     */
    void SelectItemFromSlab(Transform itemSelected) {
        // The plate on the slab is copied for dragging and the original is hidden. The saved scale
        // is the original's, so the copy gets the slab scale back when it is restored.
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
        if (selectedObject.GetComponent<SpriteRenderer>().sprite != null) {
            // The put-down sound on release is allowed only for plates that had a sprite when
            // picked up.
            playPlatePutDownSound = true;
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
        }
    }

    /*
     * Function To Put Item into Target
     */
    void PutSelectedToTarget(Transform t) {
        // The ingredient is added to the plate's product first, before the dragged dish or side is
        // used up.
        if (selectedObject.GetComponent<IngredientDetails>()) {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForSpaceStreet(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        // A dish the plate does not take (a second dish) slides back to where it came from.
        if (!t.GetChild(0).GetComponent<ProductManager>().matched) {
            shouldMove = true;
        }
        /*
         * Sides
         */
        else if (IsSide(selectedObject.name)) {
            SideBowl(selectedObject.name).GetComponent<SpriteRenderer>().enabled = true;
            DestroySelected();
        } else if (IsCookedDish(selectedObject)) {
            UseDish();
            /* Play SFX */
            SoundManager.instance.PlaySFX(SoundState.SFX_POUR_SAUCE);
        }

        t.GetChild(0).GetComponent<ProductManager>().matched = false;
        // Clearing the shared added flag and checkWithPlate stops resetSelected from treating a
        // later release as a plate drop.
        ProductManager.added = false;
        checkWithPlate = false;
    }

    /// <summary>
    /// The held dish went onto a plate: a dish from a pan resets the pan; a dish from storage frees
    /// the storage collider and clears its ID and price so the slot reads as empty.
    /// </summary>
    void UseDish() {
        if (selectedObject.transform.parent.GetComponent<FryingPanDetails>()) {
            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
        } else if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>()) {
            // A dish from the auto cooker keeps its sprite and its pan cooks again (dish IDs 106-108 are pans 0-2).
            AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(selectedObject.GetComponent<IngredientDetails>().ID - 106);
        } else {
            selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
            selectedObject.GetComponent<IngredientDetails>().ID = -1;
            selectedObject.GetComponent<IngredientDetails>().price = 0;
            selectedObject.name = "Cooked Ingredients";
            selectedObject.SetActive(false);
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
        }
        selectedObject.transform.position = itemPos;
        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
        scaleX = 0;
        scaleY = 0;
        doScale = true;
        selectedObject = null;
    }

    /*
     * Function To Put Item into Target for versa
     */
    void PutSelectedToTarget1(Transform t) {
        if (selectedObject.GetComponent<IngredientDetails>() && !selectedObject.name.EndsWith("_Burnt") && !t.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID)) {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForSpaceStreet(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        // A drop counts only if the plate's ProductManager marked this ingredient as matched.
        // Otherwise a dish goes back to where it came from.
        if (t.GetChild(0).GetComponent<ProductManager>().matched) {
            if (IsCookedDish(selectedObject)) {
                UseDish();
            } else {
                DestroySelected();
            }
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        } else {
            resetSelected1();
        }
    }

    /// <summary>
    /// A release that used nothing: a dish or a burnt dish goes back to where it was picked up
    /// (after the slide back); any other item is marked to slide back, unless a plate has just
    /// taken it.
    /// </summary>
    void resetSelected() {
        if (IsCookedDish(selectedObject) || selectedObject.name.EndsWith("_Burnt")) {
            shouldMove = true;
        } else {
            // Both flags are consumed here so that the same plate match cannot destroy a later
            // selection.
            if (ProductManager.added && checkWithPlate) {
                ProductManager.added = false;
                checkWithPlate = false;
                DestroySelected();
            } else {
                shouldMove = true;
            }
            for (int i = 0; i < slab.Length; i++) {
                slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// Pan dishes return to their saved position and scale, and their pan goes on cooking. All
    /// other items are destroyed. In both cases the selection is cleared, and scaling is re-armed
    /// for the next pick.
    /// </summary>
    void resetSelected1() {
        if (selectedObject == null) {
            return;
        }
        if (IsCookedDish(selectedObject) || selectedObject.name.EndsWith("_Burnt")) {
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails>()) {
                selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
            }
            selectedObject.transform.position = itemPos;
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            scaleX = 0;
            scaleY = 0;
            selectedObject = null;
            doScale = true;
        } else {
            DestroySelected();
        }
    }

    public void DestroySelected() {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
    }

    /// <summary>
    /// This gives the hover feedback for a drag over a customer. It enlarges the matching order
    /// bubble and reports which transform to shrink back later: plates use
    /// deliveryItemOrignalScale 0, the neutron zing 1, the space kebab 2, the churros 3.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item) {
        ScaledDeliveryItems scaledObject = new ScaledDeliveryItems();

        // When the customer has no order bubbles, the returned object has a null objTransform and
        // isScaleCustomer is false, so callers leave the customer unscaled.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount) {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--) {
                if (customer.GetChild(i).gameObject.activeSelf) {
                    int itemID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    int scaleIndex = -1;

                    // Plate products
                    if (item.GetComponent<ProductManager>()) {
                        if (item.GetComponent<ProductManager>().productID == itemID) {
                            scaleIndex = 0;
                        }
                    } else if (item.GetComponent<ProductDetails>() && item.GetComponent<ProductDetails>().ID == itemID) {
                        switch (itemID) {
                        // Neutron zing
                        case 649:
                            scaleIndex = 1;
                            break;
                        // Space kebab
                        case 648:
                            scaleIndex = 2;
                            break;
                        // Tessaract churros
                        case 674:
                            scaleIndex = 3;
                            break;
                        }
                    }
                    if (scaleIndex != -1) {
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
    public void HandleDustBin() {
        // Dumping clears wrongDelivery first so the fallback release sounds do not play over the
        // dump sound.
        if (selectedObject != null) {
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            // What is dumped costs its price: a dish or a side its ingredient's price at the
            // current upgrade level, a product its own price, a plate the price of what is on it.
            int price = 0;
            if (IsCookedDish(selectedObject) || selectedObject.name.EndsWith("_Burnt") || IsSide(selectedObject.name)) {
                // The dishes and sides are ingredients 106-111, the ingredient upgrades 0-5.
                IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[selectedObject.GetComponent<IngredientDetails>().ID - 106];
                price = ingredientUpgrades.price[ingredientUpgrades.upgradeLevel];
                if (IsSide(selectedObject.name)) {
                    SideBowl(selectedObject.name).GetComponent<SpriteRenderer>().enabled = true;
                    DestroySelected();
                } else {
                    // A dish from a pan clears the pan. A dish from storage empties that slot and
                    // reopens its collider. A dish from the auto cooker goes back and its pan cooks again.
                    if (selectedObject.transform.parent.GetComponent<FryingPanDetails>()) {
                        selectedObject.transform.position = itemPos;
                        selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                    } else if (selectedObject.transform.parent.name.Contains("Storage")) {
                        selectedObject.transform.position = itemPos;
                        selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                        selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                        selectedObject.transform.parent.GetChild(1).gameObject.SetActive(true);
                        selectedObject.GetComponent<IngredientDetails>().ID = -1;
                        selectedObject.GetComponent<IngredientDetails>().price = 0;
                        selectedObject.name = "Cooked Ingredients";
                        selectedObject.SetActive(false);
                    } else if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>()) {
                        selectedObject.transform.position = itemPos;
                        AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(selectedObject.GetComponent<IngredientDetails>().ID - 106);
                    }
                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                }
            } else if (selectedObject.name.Equals("Main Beverage")) {
                price = selectedObject.GetComponent<ProductDetails>().price;
                // A dumped neutron zing frees its dispenser the same way a delivery does, so it
                // fills again.
                itemSelected.transform.parent.GetChild(2).gameObject.SetActive(true);
                itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            } else if (selectedObject.name.Equals("Appetizer")) {
                price = selectedObject.GetComponent<ProductDetails>().price;
                // The dumped kebab leaves its plate as a delivered one does.
                itemSelected.SetActive(false);
                itemSelected.transform.parent.transform.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            } else if (selectedObject.name.Contains("SpecialItem2")) {
                price = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected.SetActive(false);
                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            } else if (selectedObject.name.Contains("Item") && itemSelected != null) {
                price = itemSelected.GetComponent<ProductManager>().productPrice;
                itemSelected.GetComponent<SpriteRenderer>().sprite = null;
                itemSelected.SetActive(true);
                for (int k = 0; k < itemSelected.transform.childCount; k++) {
                    itemSelected.transform.GetChild(k).gameObject.SetActive(false);
                }
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                itemSelected.GetComponent<ProductManager>().Reset();
            }

            // Dumping with no coins collected sets the flag for the zero-coins discard achievement.
            if (GameManager.coinsCollected <= 0) {
                Global.isDishDumpInDustbinWhileEarningZero = true;
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
            }
            Global.discardDishesIntoDustbinInALevel++;
            // The amount is shown with a minus sign and stored in GameManager.coinsLost.
            scoreDeduction.text = "-" + price;
            scoreDeductionAnimator.SetTrigger("DeductTrigger");
            GameManager.coinsLost = price;

            // A held product (drink, kebab, churros, plate) is let go of; a dish or side was
            // already.
            if (selectedObject != null) {
                itemSelected = null;
                isItemSelected = false;
                canMatchWithCustomers = false;
                DestroySelected();
            }
        }
        // The discard achievements are checked after every dustbin tap, even when nothing was held.
        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }

    IEnumerator TraverseBack() {
        if (selectedObject != null) {
            // The object moves at Global.traverseBackSpeed units per second and stops within 0.05
            // of destinationPos. Only x and y are compared.
            while (Vector2.Distance((Vector2)selectedObject.transform.position, destinationPos) > 0.05f) {
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame();
            }
            // The release steps wait until the object has arrived, so sources are shown again only
            // after the slide ends.
            OnMouseUpCustom1();
        }
    }

    /// <summary>
    /// The pans' cooked dishes: "StarSteak", "GrilledSpaceCrab" and "AstroBurrito" with their
    /// ingredient's level ("StarSteak0"; burnt ones end in "_Burnt").
    /// </summary>
    bool IsCookedDish(GameObject dish) {
        IngredientUpgrade[] ingredients = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
        return dish.name.Equals("StarSteak" + ingredients[0].upgradeLevel) || dish.name.Equals("GrilledSpaceCrab" + ingredients[1].upgradeLevel) || dish.name.Equals("AstroBurrito" + ingredients[2].upgradeLevel);
    }

    /// <summary>
    /// A scoop of a side, named as the chunk's scoop it was copied from: "RanceSauce_",
    /// "SpaceSalad_" or "WhiteRiceWithChopStick_" and the side's upgrade level.
    /// </summary>
    bool IsSide(string name) {
        return name.Contains("RanceSauce_") || name.Contains("SpaceSalad_") || name.Contains("WhiteRiceWithChopStick_");
    }

    /// <summary>
    /// The bowl (element 0 of the chunk) a side's scoop was taken from, found by the side's name
    /// and the level digit in it.
    /// </summary>
    GameObject SideBowl(string name) {
        IngredientChunk1[] chunk = name.Contains("RanceSauce") ? ranceSauceChunk : (name.Contains("SpaceSalad") ? spaceSaladChunk : whiteRiceChunk);
        int level = 0;
        if (name.Contains("1")) {
            level = 1;
        } else if (name.Contains("2")) {
            level = 2;
        } else if (name.Contains("3")) {
            level = 3;
        }
        return chunk[level].obj[0];
    }

    #endregion TOUCH
}
