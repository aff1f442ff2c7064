/*
 * Turns a pointer press in the bakery kitchen into either a one-shot action or the start of a
 * drag. One raycast finds the collider under the pointer, and its name picks the branch: collect a
 * customer's coin, put a cake base on a plate, start the waffle maker, or clone a cake,
 * ingredient, cup, waffle or donut into selectedObject. PutBaseOnPlate and IsPlateOpen choose a
 * plate from the per-city upgrade state. PickIngredient, SelectItemFromSlab and SelectItemFromOven
 * create the dragged clone only when nothing is held. The fields they leave set (selectedObject,
 * itemSelected, isItemSelected, canMatchWithCustomers, mousePositionPressed, scaleX, scaleY,
 * destinationPos) are read by the drag and release code.
 */
using UnityEngine;

public partial class BakeryKitchenManager : MonoBehaviour
{
    /// <summary>
    /// A press: picks up what is under the pointer (a cake from a plate or an oven, an ingredient,
    /// the hot chocolate, a waffle, a donut), puts a tapped cake base on a plate, starts the
    /// waffle maker or collects a coin. The tutorials (level 1's cake, level 4's glazed cake) let
    /// through only the step they show.
    /// </summary>
    public void OnMouseDownCustom()
    {
        // Cleared at the very start, before the result-screen check, so even an ignored tap resets
        // it.
        shouldPlaySFX = false;

        // While the result screen is shown the tap is ignored.
        if (resultScreen.activeSelf)
            return;

        // This reset and the isTapped flag come after the result-screen return, so a tap on the
        // result screen leaves both as they were.
        isObjScaled = false;
        Global.isTapped = true;

        // One raycast from the main camera decides the whole tap, by the name of the first
        // collider hit.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // A press that hits no collider skips every branch but still runs the held-object styling,
        // the wrongDelivery flag and DisablePlateParticle at the end.
        if (Physics.Raycast(ray, out hit))
        {
            // The refill flag is set without returning; the release on the same button opens the
            // refill popup.
            if (hit.collider.gameObject.name.Equals("DonutRefillButton"))
            {
                // After setting the flag the press goes on through the checks below, and none of
                // the name tests matches this button's name.
                isRefillButtonPressed = true;
            }
            if (hit.collider.gameObject.name.Equals("BG Overlay"))
            {
                // Returning here also skips the held-object styling, wrongDelivery and
                // DisablePlateParticle at the end of the method.
                return;
            }

            // While canGoInside is false, coins are the only thing a tap can act on.
            if (!GameManager.canGoInside && !hit.collider.gameObject.name.Equals("Coin_Gold"))
            {
                // This early return likewise skips everything after it, including the
                // wrongDelivery flag and the particle call.
                return;
            }

            // Coin collection and every pickup need an empty hand; if a clone is still held, the
            // press goes straight to the styling block below.
            if (selectedObject == null)
            {
                // Coins are collected outside the tutorial.
                if (hit.collider.gameObject.name.Equals("Coin_Gold"))
                {
                    // During onboarding a coin tap does nothing here, and its name matches none of
                    // the tests in the inputType switch.
                    if (!OnBoarding.instance.onBoardingPlaying)
                    {
                        // The coin's parent is the seat place, matched against placeDetails to
                        // find the customer who paid.
                        Transform place = hit.collider.gameObject.transform.parent;
                        GameObject coinObj = hit.collider.gameObject;
                        CoinValue coin = coinObj.GetComponent<CoinValue>();
                        GenerateCollectableCoins.instance.isMenuHUD = false;

                        // Only coins under seats C1 to C4 get the flying-coin effect toward
                        // targetPosForCollectable; a coin under any other parent is still credited
                        // below, just without the effect.
                        switch (coinObj.transform.parent.transform.name)
                        {
                            case "C1":
                            case "C2":
                            case "C3":
                            case "C4":
                                GenerateCollectableCoins.instance.GenerateCoinsInGame(10, hit.collider.gameObject.transform.position, targetPosForCollectable.position);
                                break;
                        }

                        SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);

                        // The loop takes the first placeDetails entry whose PlaceTransform is the
                        // coin's parent. If none matches, the pick sound has played but nothing is
                        // credited and the coin stays active.
                        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
                        {
                            if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == place)
                            {
                                // Coin value and XP are added before the coin is zeroed.
                                GameManager.coinsCollected += coin.amount;
                                PlayerExperience.PX += coin.XP;
                                Global.totalXPEarned += coin.XP;
                                PlayerExperience.CalculatePlayerExperience();

                                // The seat is freed, and the customer at this place's CustomerID
                                // is marked as paid; that read needs the ID, so resetting
                                // CustomerID to -1 has to stay after it.
                                CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform = place;
                                CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;

                                // Once deactivated, the coin's collider can no longer be hit by
                                // the raycast. The amount and placeID are reset on its CoinValue.
                                coin.amount = 0;
                                coin.placeID = -1;
                                coinObj.SetActive(false);

                                // Child 0 of the coin is hidden along with it, but only when it
                                // was shown.
                                if (coinObj.transform.GetChild(0).gameObject.activeSelf)
                                    coinObj.transform.GetChild(0).gameObject.SetActive(false);

                                CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;
                                break;
                            }
                        }
                    }
                }

                // Only InputType.SelectAndPut is handled; with any other inputType this part does
                // nothing. The tests run in order and the first matching name wins, so the
                // Contains tests catch every name that includes their text.
                switch (inputType)
                {
                    case InputType.SelectAndPut:
                        {
                            // Plates are matched with Contains; a plate holding a cake hands it
                            // over for dragging.
                            if (hit.collider.gameObject.name.Contains("Plate"))
                            {
                                // Outside the tutorial any plate can be picked; during it, only
                                // the two select-the-cake steps allow it.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.SelectTheButterCreamCake ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.SelectTheGlazedButterCreamCake ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    // Child 0 of a plate holds its cake's ProductManager. A plate
                                    // counts as holding a cake when that child has a sprite name
                                    // or a productID other than -1.
                                    ProductManager cake = hit.collider.transform.GetChild(0).GetComponent<ProductManager>();
                                    if (!string.IsNullOrEmpty(cake.spriteName) || cake.productID != -1)
                                    {
                                        // The plate's own sprite is hidden while its cake is in
                                        // hand.
                                        if (hit.collider.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                                        {
                                            // The renderer hidden here is the plate's own, and
                                            // only when the cake child has a sprite.
                                            hit.collider.transform.GetComponent<SpriteRenderer>().enabled = false;
                                        }

                                        // The cake child is passed on; SelectItemFromSlab makes
                                        // the clone only if that child is active.
                                        SelectItemFromSlab(hit.collider.transform.GetChild(0));
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient_SquareCakeBase_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel))
                            {
                                // Base names end in the current upgrade level of that base.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnSquareBaseCake ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnSquareBaseCakeAgain ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    // Example: at square-base upgrade level 2 the collider must be
                                    // named "Ingredient_SquareCakeBase_2". The hint moves on only
                                    // when PutBaseOnPlate returns true, so with every square plate
                                    // full the tutorial step stays.
                                    if (PutBaseOnPlate(hit.collider.transform, true))
                                    {
                                        // Both step pairs are passed on every successful
                                        // placement, one for the first cake and one for the
                                        // repeat.
                                        KitchenShared.NextHint(InGameBoardingIDs.TapOnSquareBaseCake, InGameBoardingIDs.TapOnButterCream);
                                        KitchenShared.NextHint(InGameBoardingIDs.TapOnSquareBaseCakeAgain, InGameBoardingIDs.TapOnButterCreamAgain);
                                    }
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Ingredient_RoundCakeBase_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // The round base has no tutorial step, so its result is not
                                    // checked and no hint follows.
                                    PutBaseOnPlate(hit.collider.transform, false);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("ButterCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel))
                            {
                                // The butter cream knife is picked up outside the tutorial or at its
                                // butter cream step.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnButterCream ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnButterCreamAgain ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    // Slot 2 here matches ingredientUpgrade[2] in the name test,
                                    // so the clone comes from the same level the name showed.
                                    // selectedObject is known to be null at this point, so
                                    // PickIngredient always clones before the hint moves on.
                                    PickIngredient(butterCream, 2);
                                    KitchenShared.NextHint(InGameBoardingIDs.TapOnButterCream, InGameBoardingIDs.DragOnButterCream);
                                    KitchenShared.NextHint(InGameBoardingIDs.TapOnButterCreamAgain, InGameBoardingIDs.DragOnButterCreamAgain);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Glaze_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel))
                            {
                                // The glaze has a single tutorial step, with no repeat step as the
                                // base and butter cream have.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnGlaze ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    PickIngredient(glaze, 3);
                                    KitchenShared.NextHint(InGameBoardingIDs.TapOnGlaze, InGameBoardingIDs.DragGlazeOnCake);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Strawberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // Strawberry, pineapple, cherry and kiwi use slots 4 to 7 in
                                    // both the name test and PickIngredient; each pair must name
                                    // the same slot.
                                    PickIngredient(strawberry, 4);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Pineapple_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    PickIngredient(pineapple, 5);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Cherry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    PickIngredient(cherry, 6);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Kiwi_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    PickIngredient(kiwi, 7);
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("DustBin"))
                            {
                                // The dustbin is the only pickup branch with no onboarding check
                                // and no level suffix; any name containing "DustBin" reaches
                                // HandleDustBin.
                                HandleDustBin();
                            }
                            else if (hit.collider.gameObject.name.Equals("Main Beverage"))
                            {
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    Transform box = hit.collider.transform;
                                    // ScreenToWorldPoint reads z as the distance from the camera,
                                    // so scaleOffset sets the depth at which the clone appears
                                    // under the pointer.
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    // The held object is a copy; the cup stays in place with its
                                    // sprite hidden as itemSelected, to be shown again if the
                                    // delivery fails.
                                    selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                    // scaleX and scaleY store the clone's scale as it is at
                                    // pickup.
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    // Instantiate names the copy with a "(Clone)" suffix; renaming
                                    // it lets the styling switch below recognise it.
                                    selectedObject.name = "Main Beverage";
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                    itemSelected = box.gameObject;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;

                                    if (box.transform.parent != null)
                                    {
                                        // The cup's tray (child 2 of its machine) and its shadow
                                        // are hidden while the cup is held.
                                        box.transform.parent.GetChild(2).gameObject.SetActive(false);

                                        // The shadow is optional: a cup whose parent has no child
                                        // named "Shadow" skips this step.
                                        if (box.transform.parent.Find("Shadow") != null)
                                        {
                                            box.transform.parent.Find("Shadow").gameObject.SetActive(false);
                                        }
                                    }
                                    // Deliverable pickups set both flags; ingredient pickups set
                                    // neither.
                                    isItemSelected = true;
                                    canMatchWithCustomers = true;

                                    SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_SELECT);
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Appetizer") && !hit.collider.gameObject.name.Contains("Raw"))
                            {
                                // A ready waffle on its plate.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    Transform box = hit.collider.transform;
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                    // The waffle clone is scaled to 0.8 on x and y, keeping z,
                                    // before scaleX and scaleY are read, so they hold 0.8.
                                    selectedObject.transform.localScale = new Vector3(.8f, .8f, selectedObject.transform.localScale.z);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.name = "Appetizer";
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                    itemSelected = box.gameObject;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                    // The waffle's parent plate is hidden as well as the waffle
                                    // itself.
                                    itemSelected.transform.parent.transform.GetComponent<SpriteRenderer>().enabled = false;
                                    isItemSelected = true;
                                    canMatchWithCustomers = true;

                                    SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("Appetizer_Raw"))
                            {
                                // The waffle batter starts the waffle maker.
                                if (!OnBoarding.instance.onBoardingPlaying)
                                {
                                    // The earlier waffle branch rejects every name containing
                                    // "Raw", so only this exact name starts the maker.
                                    PotatoWedgesManager.instance.StartNow();
                                }
                            }
                            else if (hit.collider.gameObject.name.Equals("SpecialItem Parent"))
                            {
                                // The donut tray: the next donut is taken from the end of the
                                // tray, at childCount minus the donuts left.
                                if (!OnBoarding.instance.onBoardingPlaying && Global.DonutCount != 0)
                                {
                                    // Example: a tray of 5 donuts with DonutCount 2 gives index 3,
                                    // the fourth donut. If DonutCount were 7, the result -2 is
                                    // clamped to 0. A count of 0 never gets here.
                                    int childIndex = hit.collider.transform.childCount - Global.DonutCount;
                                    if (childIndex < 0)
                                    {
                                        childIndex = 0;
                                    }
                                    Transform box = hit.collider.transform.GetChild(childIndex);
                                    mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    selectedObject = Instantiate(box.gameObject, box.position, Quaternion.identity);
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.name = "SpecialItem2";
                                    // The tray slot being taken is stored on SpecialItem2 as
                                    // selectedPeace.
                                    SpecialItem2.instance.selectedPeace = box;
                                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
                                    SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                                    // The scale is set to 1 after scaleX and scaleY were read, so
                                    // those keep the tray donut's scale, not 1.
                                    selectedObject.transform.localScale = new Vector3(1f, 1f, selectedObject.transform.localScale.z);
                                    itemSelected = box.gameObject;
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                                    // shadowObj is indexed with the same childIndex, so it needs
                                    // one entry per tray child.
                                    SpecialItem2.instance.shadowObj[childIndex].gameObject.SetActive(false);
                                    isItemSelected = true;
                                    canMatchWithCustomers = true;
                                }
                            }
                            else if (hit.collider.gameObject.name.Contains("Item"))
                            {
                                // A cake in an oven. Keep this test last: "SpecialItem" names
                                // contain "Item" too.
                                if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.SelectCakeFromOven ||
                                    OnBoarding.instance.currentBoardingID == InGameBoardingIDs.SelectCakeFromOvenAgain ||
                                    !OnBoarding.instance.onBoardingPlaying)
                                {
                                    // SelectItemFromOven acts only when the hit object is active
                                    // and its parent carries a PizzaOven.
                                    SelectItemFromOven(hit.collider.transform);
                                }
                            }
                        }
                        break;
                }
            }
        }

        // The held copy shows the delivery sprite for the product's current upgrade level:
        // productUpgrade[0] for the hot chocolate and [2] for the donut.
        if (selectedObject != null)
        {
            // The cases match names set at pickup; ingredient and cake clones keep their "(Clone)"
            // names and so keep their own sprites.
            switch (selectedObject.name)
            {
                case "Main Beverage":
                    // Example: at hot chocolate upgrade level 1 the clone shows
                    // hotChocolateDeliverySprite[1]; each sprite array needs one entry per upgrade
                    // level.
                    selectedObject.GetComponent<SpriteRenderer>().sprite = hotChocolateDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    break;
                case "SpecialItem2":
                    selectedObject.GetComponent<SpriteRenderer>().sprite = donutDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    break;
            }

            // Sorting order 10 draws the held object above the kitchen.
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
            // For an oven cake this is the same position SelectItemFromOven stored, since the
            // clone was placed on the oven cake.
            destinationPos = selectedObject.transform.position;
        }

        // Set on every press that gets past the early returns, including presses that hit nothing.
        wrongDelivery = true;

        DisablePlateParticle();
    }

    /// <summary>
    /// Puts a tapped cake base on the first free plate of its row, square plates 0-2 or round
    /// plates 3-5, among the plates the upgrades have opened. Returns false when no plate is free.
    /// </summary>
    bool PutBaseOnPlate(Transform cakeBase, bool square)
    {
        // Example: a square base with plates 0 and 1 taken and plate 2 open, unlocked and empty
        // goes to plate 2. Round bases skip 0 to 2 through the row test.
        for (int i = 0; i < slab.Length; i++)
        {
            PlateDetails plate = slab[i].GetComponent<PlateDetails>();
            if (IsPlateOpen(i) && (i < 3) == square && plate.isEmpty && plate.isUnlocked)
            {
                // Marking the plate taken before filling it means the next base tap looks past
                // this plate.
                plate.isEmpty = false;
                slab[i].GetChild(0).gameObject.SetActive(true);
                // The base's IngredientDetails.ID tells the plate's ProductManager which base it
                // now holds; ShowCakeLayers then draws that child.
                slab[i].GetChild(0).GetComponent<ProductManager>().SetPlateItemsForBakery(cakeBase.GetComponent<IngredientDetails>().ID);
                ShowCakeLayers(slab[i].GetChild(0));
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
                return true;
            }
        }
        // With no free plate nothing changes: no sound, and the caller's hint does not advance.
        return false;
    }

    /// <summary>
    /// Whether a plate is open: the square plates (0-2) up to the first appliance's capacity, the
    /// round ones (3-5) once the round base is unlocked, up to the second appliance's capacity,
    /// which is an end index as StartGameplay reads it.
    /// </summary>
    bool IsPlateOpen(int plateID)
    {
        // Slot 0 of the appliance upgrades limits the square plates and slot 1 the round ones.
        ApplianceUpgrade squarePlates = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        ApplianceUpgrade roundPlates = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
        if (plateID < 3)
        {
            // Example: a square capacity of 2 at the current level opens plates 0 and 1 only.
            // capacity needs one entry per upgrade level.
            return plateID < squarePlates.capacity[squarePlates.upgradeLevel];
        }
        // Example: a round capacity of 5 opens plates 3 and 4; with the round base locked, no
        // round plate is open whatever the capacity.
        return Global.BakeryRoundCakeBaseUnlocked != 0 && plateID < roundPlates.capacity[roundPlates.upgradeLevel];
    }

    /// <summary>
    /// Takes a copy of the ingredient at the current upgrade level of its slot in hand, to be
    /// dragged onto a cake.
    /// </summary>
    void PickIngredient(GameObject[] ingredient, int upgradeIndex)
    {
        // With a clone already held the call does nothing.
        if (selectedObject == null)
        {
            int level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex].upgradeLevel;
            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            // Unlike the other pickups, the clone is placed at the prefab's own position, not
            // under the pointer.
            selectedObject = Instantiate(ingredient[level], ingredient[level].transform.position, Quaternion.identity);
            scaleX = selectedObject.transform.localScale.x;
            scaleY = selectedObject.transform.localScale.y;
            // itemSelected, isItemSelected and canMatchWithCustomers are left as they were.
            SoundManager.instance.PlaySFX(SoundState.SFX_PICK2);
        }
    }

    /// <summary>
    /// Starts a drag from a plate: the clone is dragged, the plate's cake is hidden meanwhile.
    /// </summary>
    void SelectItemFromSlab(Transform itemSelected)
    {
        if (selectedObject == null)
        {
            // An inactive cake child means an empty plate, and nothing is picked up.
            if (itemSelected.gameObject.activeSelf)
            {
                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                moved = false;
                // The clone is made without a position and then moved onto the cake's world
                // position.
                selectedObject = Instantiate(itemSelected.gameObject);
                selectedObject.transform.position = itemSelected.position;
                this.itemSelected = itemSelected.gameObject;
                // The whole cake object is deactivated, unlike the oven cake, which only has its
                // renderers turned off.
                this.itemSelected.SetActive(false);
                isItemSelected = true;
                canMatchWithCustomers = true;
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                // The hints move on only after a real pickup, since both checks above must pass.
                KitchenShared.NextHint(InGameBoardingIDs.SelectTheButterCreamCake, InGameBoardingIDs.DragOnBakersOven);
                KitchenShared.NextHint(InGameBoardingIDs.SelectTheGlazedButterCreamCake, InGameBoardingIDs.DragOnBakersOvenAgain);
            }
        }
    }

    /// <summary>
    /// Starts a drag from an oven. The oven's cake stays in place with its sprites off while the
    /// clone is dragged.
    /// </summary>
    void SelectItemFromOven(Transform itemSelected)
    {
        if (selectedObject == null)
        {
            // Only a cake whose parent carries a PizzaOven can be picked up from an oven.
            if (itemSelected.gameObject.activeSelf && itemSelected.parent.GetComponent<PizzaOven>())
            {
                mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                moved = false;
                selectedObject = Instantiate(itemSelected.gameObject);
                selectedObject.transform.position = itemSelected.position;
                this.itemSelected = itemSelected.gameObject;
                isItemSelected = true;
                // isInHand marks the oven whose cake is being dragged.
                itemSelected.parent.GetComponent<PizzaOven>().isInHand = true;
                SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PICK_FROM_OVEN);
                // Only direct children's renderers are hidden; deeper descendants keep theirs.
                for (int i = 0; i < itemSelected.childCount; i++)
                {
                    if (itemSelected.GetChild(i).GetComponent<SpriteRenderer>())
                    {
                        itemSelected.GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
                // Example: with deliveryItemOrignalScale[1] at 0.8, the clone is scaled to 0.92 on
                // x and y, and z is kept.
                selectedObject.transform.localScale = new Vector3(deliveryItemOrignalScale[1] * 1.15f, deliveryItemOrignalScale[1] * 1.15f, selectedObject.transform.localScale.z);
                selectedObject.transform.localRotation = deliveryRotationForPizza;
                destinationPos = itemSelected.position;
                canMatchWithCustomers = true;
                // Both hint pairs are passed, one for the first cake and one for the repeat.
                KitchenShared.NextHint(InGameBoardingIDs.SelectCakeFromOven, InGameBoardingIDs.DragCakeToCustomer);
                KitchenShared.NextHint(InGameBoardingIDs.SelectCakeFromOvenAgain, InGameBoardingIDs.DragCakeToCustomerAgain);
            }
        }
    }
}
