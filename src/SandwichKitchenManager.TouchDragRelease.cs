using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class SandwichKitchenManager : MonoBehaviour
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
                // A sandwich's layers are drawn over its bottom bread, in their order on it.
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

                // A filling over a plate holding an open sandwich enlarges that plate only.
                for (int j = 0; j < slab.Length; j++)
                {
                    slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                }
                if (!isItemSelected && hit.collider.gameObject.name.Contains("Plate"))
                {
                    ProductManager sandwich = hit.collider.transform.GetChild(0).GetComponent<ProductManager>();
                    if (sandwich.ingredientIDs.Count > 0 && sandwich.canPutIngredients)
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
    /// plate takes a filling or a sandwich, a grill a sandwich to toast, a customer the order, the
    /// bin anything. A refused drop slides the object back (TraverseBack, then OnMouseUpCustom1).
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

                    if (isRefillButtonPressed && hit1.collider.gameObject == refillSpecialItem)
                    {
                        OpenRefillPopup();
                    }
                    if (hit1.collider.gameObject.name.Contains("Plate"))
                    {
                        // A filling goes onto the plate's sandwich; a sandwich moves to an empty
                        // plate.
                        if (!isItemSelected)
                        {
                            PutSelectedToTarget(hit1.collider.transform);
                        }
                        else if (!selectedObject.name.Contains("SpecialItem") && selectedObject.name.Contains("Item"))
                        {
                            MoveSandwichToPlate(hit1.collider.transform);
                        }
                        else
                        {
                            resetSelected();
                        }
                    }
                    else if (hit1.collider.GetComponent<FryingPanDetails>())
                    {
                        PutSandwichOnGrill(hit1.collider.transform);
                    }
                    else if (hit1.collider.gameObject.name.Contains("Customer"))
                    {
                        Transform customerTransform = hit1.collider.transform;
                        MoveCustomer moveCust = customerTransform.GetComponent<MoveCustomer>();
                        // A customer is matched only while standing still, once per pick-up; a bare
                        // filling is never given.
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

                    if (isRefillButtonPressed && hitray2.collider.gameObject == refillSpecialItem)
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

        // The cookies refill button is shown once the cookies run out.
        if (Global.CookiesCount <= 0 && !refillSpecialItem.activeSelf)
        {
            refillSpecialItem.SetActive(true);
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
            // The cup's shadow is restored only if its dispenser has one.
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
            DestroySelected();
        }

        // Cookies go back onto the tray, which shows its pieces and shadow again.
        if (isItemSelected && itemSelected.transform.parent.GetComponent<SpecialItem2>())
        {
            SpecialItem2.instance.Fill();
        }
        EnableItem();
        canMatchWithCustomers = false;
        moved = false;
        matched = false;

        if (Global.CookiesCount <= 0 && !refillSpecialItem.activeSelf)
        {
            refillSpecialItem.SetActive(true);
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
    /// Puts the dropped filling on the plate's open sandwich. A sandwich that takes it keeps it and
    /// the copy goes; otherwise (an empty plate takes none) the copy slides back.
    /// </summary>
    void PutSelectedToTarget(Transform t)
    {
        Transform sandwich = t.GetChild(0);
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            sandwich.GetComponent<ProductManager>().SetPlateItemsForSandwich(selectedObject.GetComponent<IngredientDetails>().ID);
            if (sandwich.GetComponent<ProductManager>().matched)
            {
                ShowSandwichLayers(sandwich, false);
                SoundManager.instance.PlaySFX(SoundState.SFX_ON_PLATE);
            }
        }
        checkWithPlate = true;
        resetSelected();
    }

    /// <summary>
    /// A sandwich goes from its plate onto an empty, unlocked grill, closed with its top bread, and
    /// toasts there (FryingPanDetails); the plate is free again.
    /// </summary>
    void PutSandwichOnGrill(Transform grill)
    {
        FryingPanDetails grillDetails = grill.GetComponent<FryingPanDetails>();
        if (isItemSelected && selectedObject.name.Contains("Item") && itemSelected.transform.parent.GetComponent<PlateDetails>()
            && itemSelected.GetComponent<ProductManager>().productID != -1 && grillDetails.IsEmpty && grillDetails.IsUnlocked)
        {
            ProductManager sandwich = itemSelected.GetComponent<ProductManager>();
            Transform grillItem = grill.GetChild(0);
            CopySandwich(sandwich, grillItem.GetComponent<ProductManager>());
            // The grill closes the sandwich: it takes no more fillings.
            grillItem.GetComponent<ProductManager>().canPutIngredients = false;
            ShowSandwichLayers(grillItem, false);
            // The grill is marked as occupied before it starts, so later drops see it as full.
            grillDetails.IsEmpty = false;
            grillDetails.enabled = true;
            grillDetails.startNow();
            DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(sandwich, e_Quest_Type.Cook, false);
            itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
            sandwich.Reset();
            itemSelected = null;
            isItemSelected = false;
            canMatchWithCustomers = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
            DestroySelected();
        }
        else if (selectedObject != null)
        {
            checkWithPlate = false;
            resetSelected();
        }
    }

    /// <summary>
    /// A sandwich moves to an empty open plate: from another plate, or from the grill once toasted,
    /// which frees the grill.
    /// </summary>
    void MoveSandwichToPlate(Transform plate)
    {
        PlateDetails plateDetails = plate.GetComponent<PlateDetails>();
        ProductManager sandwich = itemSelected.GetComponent<ProductManager>();
        FryingPanDetails grill = itemSelected.transform.parent.GetComponent<FryingPanDetails>();
        if (sandwich != null && sandwich.ingredientIDs.Count > 0 && (!grill || sandwich.isItemPrepared) && plateDetails.isEmpty && plateDetails.isUnlocked)
        {
            Transform plateItem = plate.GetChild(0);
            plateDetails.isEmpty = false;
            CopySandwich(sandwich, plateItem.GetComponent<ProductManager>());
            ShowSandwichLayers(plateItem, false);
            // The source is freed: a grill is emptied, a plate cleared.
            if (grill)
            {
                grill.ResetAfterPuttingInRightPlace();
            }
            else
            {
                itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
            }
            sandwich.Reset();
            itemSelected.SetActive(false);
            itemSelected = null;
            isItemSelected = false;
            canMatchWithCustomers = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
            DestroySelected();
        }
        else
        {
            checkWithPlate = false;
            resetSelected();
        }
    }

    /// <summary>
    /// Gives a plate's or grill's sandwich what another holds.
    /// </summary>
    void CopySandwich(ProductManager from, ProductManager to)
    {
        to.Reset();
        to.ingredientIDs = new List<int>(from.ingredientIDs);
        to.ingredientContains = from.ingredientIDs.ToArray();
        to.productID = from.productID;
        to.productPrice = from.productPrice;
        to.XP = from.XP;
        to.spriteName = from.spriteName;
        to.isItemPrepared = from.isItemPrepared;
        to.canPutIngredients = from.canPutIngredients;
    }

    /// <summary>
    /// Ends a drag. A filling a sandwich took (checkWithPlate) is destroyed; anything else slides
    /// back.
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
    }

    /// <summary>
    /// Shows the source of the held copy again: a sandwich where it was (a grill goes on toasting
    /// it; a served or binned one stays hidden, its plate or grill empty), any other item with its
    /// own sprite.
    /// </summary>
    public void EnableItem()
    {
        if (itemSelected != null)
        {
            if (itemSelected.GetComponent<ProductManager>())
            {
                itemSelected.SetActive(itemSelected.GetComponent<ProductManager>().ingredientIDs.Count > 0);
                if (itemSelected.transform.parent.GetComponent<FryingPanDetails>())
                {
                    itemSelected.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
                }
            }
            else
            {
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                // A soup draws its plate again too.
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
    /// Discards the held object and charges its price: a filling its own, the cola, a soup or the
    /// cookies theirs, a sandwich the price of what is on it (its plate or grill is freed).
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
                // The ingredient's place in the city's table (ID less 28) is its upgrade slot.
                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[selectedObject.GetComponent<IngredientDetails>().ID - 28];
                price = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
            }
            else if (selectedObject.name.Equals("Main Beverage"))
            {
                // The cup is freed through its dispenser and starts filling again.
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
                // The sandwich's plate or grill is freed, so the binned sandwich leaves nothing
                // behind.
                price = itemSelected.GetComponent<ProductManager>().productPrice;
                if (itemSelected.transform.parent.GetComponent<PlateDetails>())
                {
                    itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                }
                else if (itemSelected.transform.parent.GetComponent<FryingPanDetails>())
                {
                    itemSelected.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                }
                itemSelected.GetComponent<ProductManager>().Reset();
                ShowSandwichLayers(itemSelected.transform, false);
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
    /// Opens the cookies refill popup with the gem cost of the cookies' upgrade level.
    /// </summary>
    void OpenRefillPopup()
    {
        InGameState.instance.refillPopup.SetActive(true);
        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
        InGameState.instance.refillButton.SetActive(true);
        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
        refillSpecialItem.SetActive(false);
        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
    }

    void DisablePlateParticle()
    {
        for (int i = 0; i < slab.Length; i++)
        {
            // A plate's particle turns off only when its sandwich is gone.
            if (!slab[i].GetChild(0).gameObject.activeSelf)
            {
                plateParticleObject[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Plates holding a sandwich glow after a release.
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
                    // A toasted sandwich grows the bubble of its own ID; the cola, the soup and the
                    // cookies the bubble of theirs. The growth is clamped, so repeated calls during
                    // one drag do not compound.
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

    public void DestroySelected()
    {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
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
