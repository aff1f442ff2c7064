/*
 * Handles a mouse release in the kitchen. OnMouseUpCustom1 first resets slab scales, any scaled
 * object and picked items. If the drag moved, it casts a short ray from under the dragged object
 * and branches on the hit object's name: plate, customer, storage slot, dust bin or anything else.
 * Cooked and burned items are recognised by names built from the current city's ingredient and
 * appliance upgrade levels, and PutSelectedToTarget uses the same names to decide whether a cooked
 * item may go onto a given plate. Both methods share the class's drag fields (selectedObject,
 * itemSelected, isItemSelected, scaleX, scaleY, doScale, shouldMove). The release then refreshes
 * the cake-slice refill object, plays a put-down sound for the product captured at the start, and
 * sets wrongDelivery back to true.
 */
using System;
using UnityEngine;

public partial class KitchenManager : MonoBehaviour
{
    /// <summary>
    /// Entry point for a release. The order matters: visual resets come first, then the product
    /// type is captured, then the early exit, then the drop handling, and finally moved, matched
    /// and wrongDelivery are cleared or rearmed.
    /// </summary>
    public void OnMouseUpCustom1()
    {
        // An item whose own name is "Item" is drawn by its parent's sprite, so the parent's
        // renderer is switched back on along with the item itself.
        if (itemSelected != null && itemSelected.transform.name.Equals("Item"))
        {
            itemSelected.SetActive(true);
            itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
        }

        for (int i = 0; i < slab.Length; i++)
        {
            // Only x and y go back to platesOrignalScale. The current z is kept, the same pattern
            // every scale restore in this file uses.
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }

        if (scaledObj != null)
        {
            // scaledObj is cleared only when its transform is still set, so an entry with a null
            // transform stays in place.
            if (scaledObj.objTransform != null)
            {
                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                scaledObj = null;
            }
        }

        // The dragged object's type is recorded now because later branches set selectedObject to
        // null or destroy it. The sound step at the end of the method needs to know what was being
        // carried even after that.
        GameObject foodToServePlate = null, beverageItem = null, productDetailsObj = null;

        if (selectedObject != null)
        {
            // The checks run in this order, so an object with both ProductManager and
            // IngredientDetails counts as food on a plate. An object with none of the three
            // components leaves all three locals null, and no put-down sound plays.
            if (selectedObject.GetComponent<ProductManager>())
            {
                foodToServePlate = selectedObject;
            }
            else if (selectedObject.GetComponent<IngredientDetails>())
            {
                productDetailsObj = selectedObject;
            }
            else if (selectedObject.GetComponent<ProductDetails>())
            {
                beverageItem = selectedObject;
            }

        }
        // Returning here skips the end of the method, so moved, matched and wrongDelivery keep
        // their values and no sound or plate particle is triggered for this release.
        if (resultScreen.activeSelf || GameManager.canGoInside == false)
        {

            return;
        }

        if (inputType == InputType.SelectAndPut)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // moved separates a drag from a tap. Only a drag is tested against drop targets; a tap
            // goes to the reset branch below.
            if (moved)
            {
                // The ray starts at z = -5 under the dragged object's centre, not under the mouse,
                // and travels 5 units forward, so it finds colliders between z = -5 and z = 0.
                // When it hits nothing, no branch runs and the drag state is left as it is.
                if (Physics.Raycast(new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5f), Vector3.forward, out hit1, 5f))
                {
                    // Hitting the background overlay ends the method at once, the same as the
                    // early exit above, with none of the end-of-release steps.
                    if (hit1.collider.gameObject.name.Equals("BG Overlay"))
                    {
                        return;
                    }
                    // Targets are matched by name with Contains, so any collider whose name
                    // includes "Plate", "Customer", "Storage" or "DustBin" is treated as that
                    // target. The first test that matches wins.
                    if (hit1.collider.gameObject.name.Contains("Plate"))
                    {
                        if (selectedObject != null)
                        {
                            // With no picked item, placing the object on the plate is handed to
                            // PutSelectedToTarget1. Otherwise the picked item is shown again and
                            // the dragged object is discarded.
                            if (!isItemSelected)
                            {
                                PutSelectedToTarget1(hit1.collider.transform);
                            }
                            else
                            {

                                if (isItemSelected)
                                {
                                    itemSelected.SetActive(true);
                                    // The same rule as at the top of the method: an object named
                                    // "Item" shows through its parent's sprite, any other object
                                    // through its own.
                                    if (itemSelected.transform.name.Equals("Item"))
                                    {
                                        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    else
                                    {
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    itemSelected = null;
                                }

                                isItemSelected = false;

                                if (selectedObject != null)
                                {
                                    // The scale saved in scaleX and scaleY is written back before
                                    // Destroy. Then both values are zeroed and doScale is set, the
                                    // same reset used on every path that ends a drag.
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    scaleX = 0f;
                                    scaleY = 0f;
                                    doScale = true;
                                    selectedObject = null;
                                    // These four onboarding checks are independent ifs, not an
                                    // else chain, so if more than one "ordered first time" flag is
                                    // set, each matching hint pair is swapped.
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
                                    }
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
                                    }
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
                                    }
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
                                    }
                                }
                            }
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("Customer"))
                    {
                        Transform t = hit1.collider.transform;
                        // The hit customer must carry MoveCustomer. Matching is attempted only
                        // while that customer is neither arriving nor leaving and
                        // canMatchWithCustomers is still true.
                        MoveCustomer moveCustomer = t.GetComponent<MoveCustomer>();

                        if (moveCustomer.isComing == false && moveCustomer.isGoing == false && canMatchWithCustomers == true)
                        {
                            // CheckProduct receives itemSelected's transform, so itemSelected must
                            // be non-null whenever a matchable customer can be hit here.
                            CheckProduct(t, itemSelected.transform);
                        }
                        // Cleared whether or not a check ran, so no second match is tried until
                        // the flag is set true again.
                        canMatchWithCustomers = false;
                        // matched is read after CheckProduct. If it is still false, the picked
                        // item is shown again and the dragged object is reset through
                        // resetSelected1. Otherwise the customers' order visuals and sizes are
                        // reset.
                        if (matched == false)
                        {
                            if (isItemSelected)
                            {

                                itemSelected.SetActive(true);
                                if (itemSelected.transform.name.Equals("Item"))
                                {
                                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                else
                                {
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                }

                            }

                            isItemSelected = false;

                            if (selectedObject != null)
                            {

                                resetSelected1();
                            }


                        }
                        else
                        {
                            ResetCustomerOrderScale();
                            // Every entry in scaleCustomers returns to its recorded x and y scale,
                            // with z fixed at 1. customerScaledObj is cleared on each pass, so
                            // after the loop it is null whenever the array has entries.
                            for (int i = 0; i < scaleCustomers.Length; i++)
                            {
                                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                customerScaledObj = null;
                            }
                        }

                        // matched is cleared right after it is used, so the next customer drop
                        // starts from false.
                        matched = false;

                    }
                    else if (hit1.collider.gameObject.name.Contains("Storage"))
                    {
                        Transform t = hit1.collider.transform;
                        // Expected names follow the current city's upgrade levels. For example,
                        // ingredient 1 at level 2 gives "Ingredient1_Cooked2". Ingredient 5 at
                        // level 1 with appliance 5 at level 3 gives "Ingredient5_Cooked1_3". An
                        // object from another level does not match.
                        string neededProductName1 = "Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;

                        string neededProductName2 = "Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;

                        // Objects whose name contains "Item" cannot be stored. They fall to the
                        // else branch below, which shows the picked item again and destroys the
                        // dragged object.
                        if (selectedObject != null && !selectedObject.name.Contains("Item"))
                        {
                            if (selectedObject.name.Equals(neededProductName1) || selectedObject.name.Equals(neededProductName2))
                            {
                                // Turning off the storage collider means later rays from this
                                // method no longer hit this slot, so a filled slot takes no second
                                // item while it stays off.
                                hit1.collider.enabled = false;
                                // The storage's first child becomes the stored copy. It takes over
                                // the name, ID, price and XP of the cooked item, and its sprite is
                                // copied from the dragged object below.
                                GameObject gameObject = t.GetChild(0).gameObject;
                                gameObject.SetActive(true);
                                if (selectedObject.name.Equals(neededProductName1))
                                {
                                    gameObject.name = neededProductName1;
                                    gameObject.GetComponent<IngredientDetails>().ID = 1;
                                    // The price is looked up by the current upgrade level. At
                                    // level 2, price[2] of ingredient 1's upgrade entry is used,
                                    // so the price array needs an entry for every reachable level.
                                    gameObject.GetComponent<IngredientDetails>().price = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].price[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel];
                                    gameObject.GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[1];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
                                }
                                else if (selectedObject.name.Equals(neededProductName2))
                                {
                                    gameObject.name = neededProductName2;
                                    gameObject.GetComponent<IngredientDetails>().ID = 5;
                                    gameObject.GetComponent<IngredientDetails>().price = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].price[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel];
                                    gameObject.GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[5];
                                    SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
                                }
                                gameObject.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<SpriteRenderer>().sprite;
                                // A cooked item taken from a frying pan resets that pan, so the
                                // pan can be used again.
                                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                                {
                                    selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                                }
                                // selectedObject must have a parent with its own parent. Items
                                // under an AutoCookerManager stay where they are; the rest go back
                                // to itemPos.
                                if (!selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                                {
                                    selectedObject.transform.position = itemPos;

                                }
                                // On this path the dragged object is hidden and emptied, not
                                // destroyed, so the pan's or cooker's item object stays in the
                                // scene. Only the storage child keeps the sprite.
                                selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                selectedObject.SetActive(false);

                                scaleX = 0f;
                                scaleY = 0f;
                                doScale = true;

                                // The auto cooker slot is reset only when pasta auto cooking is
                                // enabled and the item came from the cooker. Slot 0 is for
                                // ingredient 1 and slot 1 for ingredient 5.
                                if (Global.isAutoCookerEnabledForPasta && selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                                {
                                    if (selectedObject.name.Contains("Ingredient1_Cooked"))
                                    {
                                        AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(0);
                                    }

                                    if (selectedObject.name.Contains("Ingredient5_Cooked"))
                                    {
                                        AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(1);
                                    }
                                }
                                // The expected-name tests above compare against selectedObject's
                                // name, so it is cleared only after the cooker reset has read it.
                                selectedObject = null;

                            }
                            else if (selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
                            {
                                selectedObject.transform.position = itemPos;
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                scaleX = 0f;
                                scaleY = 0f;
                                doScale = true;
                                selectedObject = null;
                            }
                            else
                            {
                                // Any other named object dropped on storage counts as a failed
                                // drop. The picked item is shown again and the dragged object is
                                // destroyed.
                                if (isItemSelected)
                                {
                                    isItemSelected = false;
                                    canMatchWithCustomers = false;
                                    itemSelected.SetActive(true);
                                    if (itemSelected.transform.name.Equals("Item"))
                                    {
                                        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    else
                                    {
                                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    }
                                    itemSelected = null;
                                }
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy(selectedObject);
                                selectedObject = null;
                                scaleX = 0f;
                                scaleY = 0f;

                                doScale = true;
                            }
                        }

                        else
                        {
                            // Reached when nothing is selected or the selected name contains
                            // "Item". The same restore-and-destroy reset as above applies, with a
                            // null check on selectedObject.
                            if (isItemSelected)
                            {
                                isItemSelected = false;
                                canMatchWithCustomers = false;
                                itemSelected.SetActive(true);
                                if (itemSelected.transform.name.Equals("Item"))
                                {
                                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                else
                                {
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                }
                                itemSelected = null;
                            }
                            if (selectedObject != null)
                            {
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy(selectedObject);
                                scaleX = 0f;
                                scaleY = 0f;
                                doScale = true;
                                selectedObject = null;
                            }
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("DustBin"))
                    {
                        HandleDustBin();
                    }
                    else
                    {
                        // A drop on any other collider clears only isItemSelected and resets the
                        // dragged object. itemSelected itself is not shown again on this path.
                        isItemSelected = false;
                        if (selectedObject != null)
                        {
                            resetSelected1();
                        }

                    }
                }
            }
            else
            {
                // A release without movement, such as a tap, always discards the dragged object
                // after resetSelected1 has run on it.
                if (selectedObject != null)
                {
                    resetSelected1();
                    Destroy(selectedObject);
                    selectedObject = null;
                }
                if (isItemSelected)
                {

                    isItemSelected = false;
                    canMatchWithCustomers = false;
                    if (itemSelected.name.Contains("SpecialItem2"))
                    {
                        // The shadow to show is worked out from slices already used. For example,
                        // 6 total slices with SI_2_Count at 4 gives x = 2: shadow 2 is shown and
                        // shadow 3 is hidden. A count above the total is clamped to 0.
                        int x = Global.totalCakeSlices - Global.SI_2_Count;

                        if (x < 0)
                        {
                            x = 0;
                        }

                        SpecialItem2.instance.shadowObj[x].gameObject.SetActive(true);

                        // The bounds check keeps x + 1 inside shadowObj. The lookup at x itself
                        // relies on x staying below the array length.
                        if (x < SpecialItem2.instance.shadowObj.Length - 1)
                        {
                            SpecialItem2.instance.shadowObj[x + 1].gameObject.SetActive(false);
                        }
                    }
                    if (itemSelected.transform.name.Equals("Item"))
                    {
                        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    else
                    {
                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    itemSelected.SetActive(true);
                    itemSelected = null;
                }
                // This also covers an itemSelected left set while isItemSelected was false. The
                // block above has already set itemSelected to null, so the two blocks do not both
                // run for the same item.
                if (itemSelected != null)
                {
                    itemSelected.SetActive(true);
                    if (itemSelected.transform.name.Equals("Item"))
                    {
                        itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    else
                    {
                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    itemSelected = null;
                    isItemSelected = false;
                }

                canMatchWithCustomers = false;
            }
        }

        // Both flags return to false here, so every release that gets this far starts the next
        // drag from a clean state.
        moved = false;
        matched = false;
        // When no cake slices are left, the refill object is shown once. ComputeSize runs only on
        // the frame it first appears. Shadow 0 is hidden on every release while the count stays at
        // zero or below.
        if (Global.SI_2_Count <= 0)
        {
            if (!refillSpecialItem2.activeSelf)
            {
                refillSpecialItem2.SetActive(true);
                InGameState.instance.ComputeSize();
            }

            SpecialItem2.instance.shadowObj[0].SetActive(false);
        }

        // wrongDelivery was set true at the end of the previous completed release, so the put-down
        // sound plays unless it has been cleared during this release.
        if (foodToServePlate != null && wrongDelivery)
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
        if (beverageItem != null && wrongDelivery)
        {
            // IDs not listed here, such as 5 or 6, play no sound. For example, a beverage with ID
            // 10 or 11 uses the appetizer select sound.
            switch (beverageItem.GetComponent<ProductDetails>().ID)
            {
                case 7:
                    SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
                    break;
                case 10:
                case 11:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
                case 4:
                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    break;
                case 8:
                case 9:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SIDE_BEVERAGE_DELIVERY);
                    break;
            }
        }
        if (productDetailsObj != null && wrongDelivery)
        {
            switch (productDetailsObj.GetComponent<IngredientDetails>().ID)
            {
                // Ingredient 1 is silent on purpose through its empty case. IDs 2, 3 and 6 play
                // the appetizer sound, and any other ID plays nothing.
                case 1:
                    break;
                case 2:
                case 3:
                case 6:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
            }
        }

        EnablePlateParticle();

        // Rearmed for the next release. Something during a release has to set it false to suppress
        // the put-down sounds above.
        wrongDelivery = true;
    }

    /// <summary>
    /// Decides whether the dragged cooked item may go onto plate t. t's first child must carry
    /// ProductManager and t itself must carry PlateDetails. An accepted item resets its source,
    /// triggers the plate's particle and sound, and clears the drag state. A refused item sets
    /// shouldMove or checkWithPlate instead.
    /// </summary>
    private void PutSelectedToTarget(Transform t)
    {
        // The plate is told the ingredient ID only when the dragged object has IngredientDetails.
        // Otherwise the matched flag below is read as it already stands.
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItems(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            string neededProductName2 = "Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;

            string neededProductName1 = "Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            // These are the same upgrade-based names used for storage. The plate accepts only
            // cooked items at the current ingredient and appliance levels.
            if (selectedObject.name.Equals(neededProductName1) || selectedObject.name.Equals(neededProductName2))
            {
                // The plate's ID chooses which cooked item fits. Plates 0 to 2 take ingredient 1
                // and plates 3 and up take ingredient 5. For example, Ingredient1_Cooked2 on plate
                // 4 only sets shouldMove.
                int selectedObjectID = t.GetComponent<PlateDetails>().ID;

                // Items in a frying pan reset the pan. Other items either reset an auto cooker
                // slot or are blanked in place in the branch further down.
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                {
                    if (selectedObject.name.Equals(neededProductName1))
                    {
                        if (selectedObjectID < 3)
                        {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);

                            scaleX = 0f;
                            scaleY = 0f;
                            doScale = true;

                            // selectedObjectID was read before this point, so the particle and
                            // coroutine below still index the right plate after selectedObject is
                            // cleared.
                            selectedObject = null;

                            // pastaReadyParticleObject is indexed by plate ID, so it needs an
                            // entry for each plate ID that can accept an item. StopParticle is
                            // started with the same ID.
                            pastaReadyParticleObject[selectedObjectID].gameObject.SetActive(true);
                            pastaReadyParticleObject[selectedObjectID].Play();

                            SoundManager.instance.PlaySFX(SoundState.SFX_POUR_SAUCE);
                            StartCoroutine(StopParticle(selectedObjectID));

                            // The global flag makes this analytics event fire only once, the first
                            // time a sauce drag succeeds.
                            if (!Global.IsFTUECustomer01SauceDragSuccessEventRegistered)
                            {
                                Global.IsFTUECustomer01SauceDragSuccessEventRegistered = true;
                                AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_mix_done);
                            }
                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourRedSauceHereMsg);
                                OnBoarding.instance.ToggleDragAnimation();
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
                            }
                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                    else if (selectedObject.name.Equals(neededProductName2))
                    {
                        if (selectedObjectID >= 3)
                        {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);

                            scaleX = 0f;
                            scaleY = 0f;
                            doScale = true;

                            selectedObject = null;

                            pastaReadyParticleObject[selectedObjectID].gameObject.SetActive(true);
                            pastaReadyParticleObject[selectedObjectID].Play();
                            SoundManager.instance.PlaySFX(SoundState.SFX_POUR_SAUCE);
                            StartCoroutine(StopParticle(selectedObjectID));

                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourWhiteSauceHere)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourWhiteSauceHere);
                                OnBoarding.instance.ToggleDragAnimation();
                                // With the food warmer unlocked, the white sauce onboarding moves
                                // on to a second step. Otherwise it finishes here.
                                if (Global.isFoodWarmerUnlocked)
                                {
                                    isWhiteSauceOnBoardingPart1Done = true;
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnWhiteSauceAgain);
                                }
                                else
                                {
                                    OnFinishWhitePastaOnBoarding();
                                }
                            }

                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                }
                else
                {
                    if (selectedObject.name.Equals(neededProductName1))
                    {
                        if (selectedObjectID < 3)
                        {
                            // An item from the auto cooker only resets cooker slot 0. Any other
                            // item re-enables its parent's collider and is blanked in place.
                            if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                            {
                                AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(0);
                            }
                            else
                            {
                                selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                                // The ID is set to -1, the price to 0 and the name to "Cooked
                                // Ingredients", so the item no longer matches any cooked or burned
                                // name until it is set up again.
                                selectedObject.GetComponent<IngredientDetails>().ID = -1;
                                selectedObject.GetComponent<IngredientDetails>().price = 0;
                                selectedObject.name = "Cooked Ingredients";
                                selectedObject.SetActive(false);
                                selectedObject.transform.position = itemPos;
                            }
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);

                            scaleX = 0f;
                            scaleY = 0f;
                            doScale = true;

                            selectedObject = null;

                            pastaReadyParticleObject[selectedObjectID].gameObject.SetActive(true);
                            pastaReadyParticleObject[selectedObjectID].Play();
                            SoundManager.instance.PlaySFX(SoundState.SFX_POUR_SAUCE);
                            StartCoroutine(StopParticle(selectedObjectID));

                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                    else if (selectedObject.name.Equals(neededProductName2))
                    {
                        if (selectedObjectID >= 3)
                        {
                            if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                            {
                                AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(1);
                            }
                            else
                            {
                                selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                                selectedObject.GetComponent<IngredientDetails>().ID = -1;
                                selectedObject.GetComponent<IngredientDetails>().price = 0;
                                selectedObject.name = "Cooked Ingredients";
                                selectedObject.SetActive(false);
                                selectedObject.transform.position = itemPos;
                            }
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);

                            scaleX = 0f;
                            scaleY = 0f;
                            doScale = true;

                            selectedObject = null;

                            pastaReadyParticleObject[selectedObjectID].gameObject.SetActive(true);
                            pastaReadyParticleObject[selectedObjectID].Play();
                            SoundManager.instance.PlaySFX(SoundState.SFX_POUR_SAUCE);
                            StartCoroutine(StopParticle(selectedObjectID));
                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                }
            }
            else if (selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
            {
                shouldMove = true;
            }
            else
            {
                // Any other item on a matched plate goes through resetSelected, with
                // checkWithPlate set first.
                checkWithPlate = true;
                resetSelected();
            }
            // The plate's matched flag is cleared after it has been used, so a later drop does not
            // read this result.
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        }
        else if (selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
        {
            shouldMove = true;
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
            }
        }
        else
        {
            // Anything else that fails the plate check is reset, the same as a non-cooked item on
            // a matched plate.
            checkWithPlate = true;
            resetSelected();
        }
    }
}
