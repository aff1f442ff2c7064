using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BakeryKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Called on each drag update. It moves the held object to the pointer, opens the bin under it,
    /// and enlarges the plates and customers it can be given to.
    /// </summary>
    public void OnMouseDragCustom()
    {
        if (resultScreen.activeSelf || !GameManager.canGoInside)
            return;

        if (inputType == InputType.SelectAndPut && selectedObject != null)
        {
            mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            // offsetY lifts the item above the pointer so it stays visible.
            mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);

            // Movement starts only once the pointer has left the press position.
            if (mousePositionMoved1 != mousePositionPressed)
            {
                moved = true;
                shouldPlaySFX = true;
                var position = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                selectedObject.transform.position = new Vector3(position.x, position.y, position.z);
                // A cake's layers are drawn over its base, in their order on the cake.
                if (selectedObject.GetComponent<SpriteRenderer>())
                {
                    for (int i = 0; i < selectedObject.transform.childCount; i++)
                    {
                        if (selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>())
                        {
                            selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 11 + i;
                        }
                    }
                    selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                }
            }

            // Order highlights are cleared on every drag frame, so one survives only while its
            // condition still holds.
            ResetCustomerOrderScale();
            RaycastHit hit;
            if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit))
            {
                dustbin.transform.Find("open").gameObject.SetActive(hit.collider.name.Equals("DustBin"));
                dustbin.transform.Find("close").gameObject.SetActive(!hit.collider.name.Equals("DustBin"));

                // An ingredient over a plate holding an unbaked cake enlarges that plate only.
                for (int j = 0; j < slab.Length; j++)
                {
                    slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                }
                if (!isItemSelected && hit.collider.gameObject.name.Contains("Plate"))
                {
                    ProductManager cake = hit.collider.transform.GetChild(0).GetComponent<ProductManager>();
                    if (cake.ingredientIDs.Count > 0 && !cake.isItemPrepared)
                    {
                        hit.collider.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit.collider.transform.localScale.z);
                        scaledPlatformPlate = hit.collider.transform;
                    }
                }

                if (hit.collider.gameObject.name.Contains("Customer"))
                {
                    // All customers are restored first, so only the one under the item can end up
                    // enlarged; CheckProductDelivery decides whether it is.
                    for (int i = 0; i < scaleCustomers.Length; i++)
                    {
                        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                    }
                    scaledObj = CheckProductDelivery(hit.collider.gameObject.transform, selectedObject.transform);
                    if (scaledObj != null && scaledObj.isScaleCustomer)
                    {
                        for (int i = 0; i < scaleCustomers.Length; i++)
                        {
                            if (scaleCustomers[i].customerobj == hit.collider.transform)
                            {
                                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX + 0.005f, scaleCustomers[i].originalScaleY + 0.005f, 1f);
                                customerScaledObj = scaleCustomers[i].customerobj;
                            }
                        }
                    }
                }
                else if (scaledObj != null && scaledObj.objTransform != null)
                {
                    // Away from the customers the enlarged order and customer are restored once.
                    scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    if (customerScaledObj != null)
                    {
                        for (int i = 0; i < scaleCustomers.Length; i++)
                        {
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                        }
                        customerScaledObj = null;
                    }
                    scaledObj = null;
                }
            }
        }
    }

    /// <summary>
    /// Runs when a press or drag ends. A drag is handed to what lies under the held object: a
    /// plate takes an ingredient or a cake, an oven an unbaked cake, a customer the order, the bin
    /// anything. A refused drop slides the object back (TraverseBack, then OnMouseUpCustom1).
    /// </summary>
    public void OnMouseUpCustom()
    {
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);
        Global.isTapped = false;
        if (inputType == InputType.SelectAndPut)
        {
            if (moved)
            {
                // The probe starts at z = -5 under the dragged object and runs 5 units along +z:
                // it finds what lies under the item, not under the pointer.
                Vector3 fwd = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5f);
                if (Physics.Raycast(fwd, Vector3.forward, out hit1, 5))
                {
                    if (!hit1.collider.gameObject.name.Equals("Refill_Popup"))
                        if (InGameState.instance.refillPopup.activeSelf)
                            InGameState.instance.DisableRefillPopupNotPurchased();

                    if (isRefillButtonPressed && hit1.collider.gameObject.name.Equals("DonutRefillButton"))
                    {
                        OpenRefillPopup();
                    }
                    if (hit1.collider.gameObject.name.Contains("Plate"))
                    {
                        // An ingredient goes onto the plate's cake; a cake moves to an empty plate.
                        if (!isItemSelected)
                        {
                            PutSelectedToTarget(hit1.collider.transform);
                        }
                        else if (!selectedObject.name.Contains("SpecialItem") && selectedObject.name.Contains("Item") && !OnBoarding.instance.onBoardingPlaying)
                        {
                            MoveCakeToPlate(hit1.collider.transform);
                        }
                        else
                        {
                            resetSelected();
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("Oven"))
                    {
                        PutCakeInOven(hit1.collider.transform);
                    }
                    else if (hit1.collider.gameObject.name.Contains("Customer"))
                    {
                        Transform customerTransform = hit1.collider.transform;
                        MoveCustomer moveCust = customerTransform.GetComponent<MoveCustomer>();
                        // A customer is matched only while standing still, once per pick-up; a bare
                        // ingredient is never given.
                        if (!moveCust.isComing && !moveCust.isGoing && canMatchWithCustomers && isItemSelected)
                        {
                            CheckProduct(customerTransform, itemSelected.transform);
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
                            EnableItem();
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
                // On a tap the item is shown again and what was picked up goes back.
                EnableItem();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hitray2;
                if (Physics.Raycast(ray, out hitray2))
                {
                    if (!hitray2.collider.gameObject.name.Equals("Refill_Popup"))
                        if (InGameState.instance.refillPopup.activeSelf)
                            InGameState.instance.DisableRefillPopupNotPurchased();

                    if (isRefillButtonPressed && hitray2.collider.gameObject.name.Equals("DonutRefillButton"))
                    {
                        OpenRefillPopup();
                    }
                }

                if (selectedObject != null)
                {
                    checkWithPlate = false;
                    resetSelected();
                }
            }
        }
        moved = false;
        matched = false;
        isRefillButtonPressed = false;

        // The donut refill button is shown once the donuts run out.
        if (Global.DonutCount <= 0 && !refillSpecialItem2.activeSelf)
        {
            refillSpecialItem2.SetActive(true);
            InGameState.instance.ComputeSize();
        }

        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);

        // shouldMove is set by any branch that refuses the drop.
        if (shouldMove)
        {
            shouldMove = false;
            StartCoroutine(TraverseBack());
        }
        else
        {
            EnablePlateParticle();
        }
    }

    /// <summary>
    /// Ends a refused drop once the object has slid back: the copy goes and its source shows again.
    /// </summary>
    public void OnMouseUpCustom1()
    {
        if (itemSelected != null)
        {
            // The cup's shadow is restored only if its machine has one.
            if (itemSelected.name.Equals("Main Beverage"))
            {
                if (itemSelected.transform.parent != null)
                    if (itemSelected.transform.parent.Find("Shadow") != null)
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
            }
        }

        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }

        if (scaledObj != null)
        {
            if (scaledObj.objTransform != null)
            {
                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                scaledObj = null;
            }
        }

        if (resultScreen.activeSelf || !GameManager.canGoInside)
        {
            return;
        }

        if (selectedObject != null)
        {
            resetSelected1();
        }

        // A donut goes back onto the tray, which shows its pieces and shadow again.
        if (isItemSelected && itemSelected.transform.parent.GetComponent<SpecialItem2>())
        {
            SpecialItem2.instance.Fill();
        }
        EnableItem();
        canMatchWithCustomers = false;
        moved = false;
        matched = false;

        if (Global.DonutCount <= 0 && !refillSpecialItem2.activeSelf)
        {
            refillSpecialItem2.SetActive(true);
            InGameState.instance.ComputeSize();
        }

        if (wrongDelivery && shouldPlaySFX)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
        }
        shouldPlaySFX = false;
        EnablePlateParticle();
        wrongDelivery = true;
    }

    /// <summary>
    /// Puts the dropped ingredient on the plate's cake. A cake that takes it keeps it and the copy
    /// goes; otherwise the copy slides back.
    /// </summary>
    void PutSelectedToTarget(Transform t)
    {
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForBakery(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            ShowCakeLayers(t.GetChild(0));
            // The tutorial's butter cream on its square base makes its first cake; the glaze
            // tutorial's goes on to the glaze (68, the glazed one).
            if (t.GetChild(0).GetComponent<ProductManager>().productID == 66)
            {
                KitchenShared.NextHint(InGameBoardingIDs.DragOnButterCream, InGameBoardingIDs.SelectTheButterCreamCake);
                KitchenShared.NextHint(InGameBoardingIDs.DragOnButterCreamAgain, InGameBoardingIDs.TapOnGlaze);
            }
            if (t.GetChild(0).GetComponent<ProductManager>().productID == 68)
            {
                KitchenShared.NextHint(InGameBoardingIDs.DragGlazeOnCake, InGameBoardingIDs.SelectTheGlazedButterCreamCake);
            }
        }
        checkWithPlate = true;
        resetSelected();
    }

    /// <summary>
    /// An unbaked cake with its butter cream goes from its plate into an empty, unlocked oven and
    /// bakes there (PizzaOven); the plate is free again.
    /// </summary>
    void PutCakeInOven(Transform oven)
    {
        PizzaOven pizzaOven = oven.GetComponent<PizzaOven>();
        if (isItemSelected && selectedObject.name.Contains("Item") && !selectedObject.name.Contains("SpecialItem") && itemSelected.transform.parent.GetComponent<PlateDetails>()
            && itemSelected.GetComponent<ProductManager>().productID != -1 && !itemSelected.GetComponent<ProductManager>().isItemPrepared
            && pizzaOven.IsEmpty && pizzaOven.IsUnlocked)
        {
            ProductManager cake = itemSelected.GetComponent<ProductManager>();
            Transform ovenItem = oven.Find("Item");
            ProductManager ovenCake = ovenItem.GetComponent<ProductManager>();
            // The oven is marked as occupied before it starts, so later drops see it as full.
            pizzaOven.isEmpty = false;
            pizzaOven.enabled = true;
            ovenCake.Reset();
            ovenCake.ingredientIDs = new List<int>(cake.ingredientIDs);
            ovenCake.ingredientContains = cake.ingredientIDs.ToArray();
            ovenCake.productID = cake.productID;
            ovenCake.productPrice = cake.productPrice;
            ovenCake.XP = cake.XP;
            pizzaOven.startNow(selectedObject.GetComponent<SpriteRenderer>().sprite, cake.spriteName);
            ShowCakeLayers(ovenItem);
            DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(cake, e_Quest_Type.Cook, false);
            itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
            itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            cake.Reset();
            itemSelected = null;
            isItemSelected = false;
            canMatchWithCustomers = false;
            DestroySelected();
            SetBakeryOvenOnOffLight();
            KitchenShared.NextHint(InGameBoardingIDs.DragOnBakersOven, InGameBoardingIDs.WaitForCakeToBake);
            KitchenShared.NextHint(InGameBoardingIDs.DragOnBakersOvenAgain, InGameBoardingIDs.WaitForCakeToBakeAgain);
        }
        else if (selectedObject != null)
        {
            checkWithPlate = false;
            resetSelected();
        }
    }

    /// <summary>
    /// A cake moves to an empty open plate of its shape: from another plate, or from the oven once
    /// baked, which frees the oven.
    /// </summary>
    void MoveCakeToPlate(Transform plate)
    {
        PlateDetails plateDetails = plate.GetComponent<PlateDetails>();
        ProductManager cake = itemSelected.GetComponent<ProductManager>();
        bool fromOven = itemSelected.transform.parent.GetComponent<PizzaOven>();
        if (cake != null && cake.ingredientIDs.Count > 0 && (!fromOven || cake.isItemPrepared) && plateDetails.isEmpty && plateDetails.isUnlocked
            && IsPlateOpen(plateDetails.ID) && (plateDetails.ID < 3) != cake.ingredientIDs.Contains(21))
        {
            Transform itemChild = plate.GetChild(0);
            ProductManager plateCake = itemChild.GetComponent<ProductManager>();
            plateDetails.isEmpty = false;
            itemChild.gameObject.SetActive(true);
            plateCake.Reset();
            plateCake.ingredientIDs = new List<int>(cake.ingredientIDs);
            plateCake.ingredientContains = cake.ingredientIDs.ToArray();
            plateCake.productID = cake.productID;
            plateCake.productPrice = cake.productPrice;
            plateCake.XP = cake.XP;
            plateCake.spriteName = cake.spriteName;
            plateCake.isItemPrepared = cake.isItemPrepared;
            ShowCakeLayers(itemChild);
            // The source is freed: a plate is emptied, an oven opened again.
            if (fromOven)
            {
                itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInRightPlace();
            }
            else
            {
                itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            cake.Reset();
            itemSelected.SetActive(false);
            itemSelected = null;
            isItemSelected = false;
            canMatchWithCustomers = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
            DestroySelected();
            SetBakeryOvenOnOffLight();
        }
        else
        {
            checkWithPlate = false;
            resetSelected();
        }
    }

    /// <summary>
    /// Ends a drag. An ingredient a cake took (checkWithPlate) is destroyed; anything else slides
    /// back. A tutorial step whose drag did not land goes back to its pick-up hint.
    /// </summary>
    void resetSelected()
    {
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

        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }

        if (OnBoarding.instance.onBoardingPlaying)
        {
            KitchenShared.NextHint(InGameBoardingIDs.DragOnButterCream, InGameBoardingIDs.TapOnButterCream);
            KitchenShared.NextHint(InGameBoardingIDs.DragOnBakersOven, InGameBoardingIDs.SelectTheButterCreamCake);
            KitchenShared.NextHint(InGameBoardingIDs.DragCakeToCustomer, InGameBoardingIDs.SelectCakeFromOven);
            KitchenShared.NextHint(InGameBoardingIDs.DragOnButterCreamAgain, InGameBoardingIDs.TapOnButterCreamAgain);
            KitchenShared.NextHint(InGameBoardingIDs.DragGlazeOnCake, InGameBoardingIDs.TapOnGlaze);
            KitchenShared.NextHint(InGameBoardingIDs.DragOnBakersOvenAgain, InGameBoardingIDs.SelectTheGlazedButterCreamCake);
            KitchenShared.NextHint(InGameBoardingIDs.DragCakeToCustomerAgain, InGameBoardingIDs.SelectCakeFromOvenAgain);
        }
    }

    /// <summary>
    /// Discards the copy that slid back; a cake taken from an oven stays in the oven.
    /// </summary>
    void resetSelected1()
    {
        if (isItemSelected && itemSelected != null && itemSelected.transform.parent != null && itemSelected.transform.parent.GetComponent<PizzaOven>())
        {
            itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInWrongPlace();
        }
        DestroySelected();
    }

    /// <summary>
    /// Shows the source of the held copy again: a cake with its layers and its plate, any other
    /// item with its own sprite.
    /// </summary>
    public void EnableItem()
    {
        if (itemSelected != null)
        {
            itemSelected.SetActive(true);
            if (itemSelected.GetComponent<ProductManager>())
            {
                ShowCakeLayers(itemSelected.transform);
                if (itemSelected.transform.parent.GetComponent<PizzaOven>())
                {
                    itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInWrongPlace();
                }
                else
                {
                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            else
            {
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                // A waffle draws its plate again too.
                if (itemSelected.name.Contains("Appetizer"))
                {
                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            itemSelected = null;
        }
        isItemSelected = false;
    }

    #region Dust Bin

    /// <summary>
    /// Discards the held object and charges its price: an ingredient its own, a drink, waffle or
    /// donut theirs, a cake the price of what is on it (its plate or oven is freed).
    /// </summary>
    public void HandleDustBin()
    {
        if (selectedObject != null)
        {
            // Clearing wrongDelivery stops the release from also playing its drop sound.
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            int price = 0;
            if (selectedObject.GetComponent<IngredientDetails>())
            {
                // The ingredient's place in the city's table (ID less 20) is its upgrade slot.
                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[selectedObject.GetComponent<IngredientDetails>().ID - 20];
                price = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
            }
            else if (selectedObject.name.Equals("Main Beverage"))
            {
                // The cup is freed through its machine and starts filling again.
                price = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (selectedObject.name.Contains("Appetizer"))
            {
                price = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected.SetActive(false);
                itemSelected.transform.parent.transform.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (selectedObject.name.Contains("SpecialItem2"))
            {
                price = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected.SetActive(false);
                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (selectedObject.name.Contains("Item") && itemSelected != null)
            {
                // The cake's plate or oven is freed, so the binned cake leaves nothing behind.
                price = itemSelected.GetComponent<ProductManager>().productPrice;
                if (itemSelected.transform.parent.GetComponent<PlateDetails>())
                {
                    itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                else if (itemSelected.transform.parent.GetComponent<PizzaOven>())
                {
                    itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInRightPlace();
                }
                itemSelected.GetComponent<ProductManager>().Reset();
                ShowCakeLayers(itemSelected.transform);
                itemSelected.SetActive(false);
                SetBakeryOvenOnOffLight();
            }

            // The zero-coin achievement counts a discard made while coinsCollected is zero.
            if (GameManager.coinsCollected <= 0)
            {
                Global.isDishDumpInDustbinWhileEarningZero = true;
                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
            }
            Global.discardDishesIntoDustbinInALevel++;
            scoreDeduction.text = "-" + price;
            scoreDeductionAnimator.SetTrigger("DeductTrigger");
            GameManager.coinsLost = price;

            itemSelected = null;
            isItemSelected = false;
            canMatchWithCustomers = false;
            DestroySelected();
        }

        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }
    #endregion

    /// <summary>
    /// Opens the donut refill popup with the gem cost of the donut's upgrade level.
    /// </summary>
    void OpenRefillPopup()
    {
        InGameState.instance.refillPopup.SetActive(true);
        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
        InGameState.instance.refillButton.SetActive(true);
        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
        refillSpecialItem2.SetActive(false);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    void DisablePlateParticle()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            // A plate's particle turns off only when its cake is gone.
            if (!slab[i].GetChild(0).gameObject.activeSelf)
            {
                plateParticleObject[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plates holding a cake glow after a release.
    /// </summary>
    void EnablePlateParticle()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            if (slab[i].GetChild(0).GetComponent<ProductManager>().productID != -1)
            {
                plateParticleObject[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Slides the released object back to where it was taken, then finishes the release through
    /// OnMouseUpCustom1.
    /// </summary>
    IEnumerator TraverseBack()
    {
        if (selectedObject != null)
        {
            while (Vector2.Distance(selectedObject.transform.position, destinationPos) > 0.5f)
            {
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame();
            }
            OnMouseUpCustom1();
        }
    }
}
