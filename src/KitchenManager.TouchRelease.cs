/*
 * Handles the end of a touch or drag in the kitchen through OnMouseUpCustom, which works on fields
 * shared with the rest of KitchenManager (selectedObject, moved, matched, shouldMove,
 * shouldEnable, isRefillButtonPressed, hit1). In SelectAndPut mode, a dragged item is dropped on
 * whatever sits under it, found by a short ray along +z through the item. The drop target is a
 * plate, a customer, a storage slot, the dustbin or anything else. A release without a drag
 * instead casts a ray from the camera through the pointer, only to handle the refill popup, and
 * then returns the selected item. After either path the method clears its per-release flags and
 * checks whether special item 2 has run out, which may pause the game for an onboarding hint. It
 * then restores plate scale and either starts TraverseBack, when a branch set shouldMove, or turns
 * on the plate particles.
 */
using DG.Tweening;
using UnityEngine;
using static AnalyticsManager;

public partial class KitchenManager : MonoBehaviour
{
    /// <summary>
    /// Called when the pointer is released. Every branch falls through to the common cleanup at the
    /// end, so the flag resets there run after each release.
    /// </summary>
    public void OnMouseUpCustom()
    {
        // Whatever the drop target, the dustbin goes back to its closed look by hiding its "open"
        // child and showing its "close" child.
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);

        // Cleared before any branching, so the tap flag is false after every release, even when
        // the input type is not SelectAndPut.
        Global.isTapped = false;
        // Only SelectAndPut does drop handling. Other input types go straight to the cleanup
        // below.
        if (inputType == InputType.SelectAndPut)
        {
            if (moved)
            {
                // The ray starts 5 units in front of the item's x,y and runs 5 units along +z. For
                // an item at (2, 1, 0) the ray covers (2, 1, -5) to (2, 1, 0), so only colliders
                // crossing that segment count, and the nearest one is written into the field hit1.
                Vector3 rayPos = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5);

                // If nothing is hit, none of the drop branches run and selectedObject is left as
                // it is. Only the cleanup after this block happens.
                if (Physics.Raycast(rayPos, Vector3.forward, out hit1, 5))
                {
                    // Dropping onto anything other than the popup itself closes an open refill
                    // popup.
                    if (!hit1.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
                    {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    // Opens the cheesecake refill popup only when the refill button press is still
                    // pending from this gesture. The gem cost is looked up by the current city's
                    // product 5 upgrade level, so level 2 shows refillCostSI2[2].
                    if (isRefillButtonPressed && hit1.collider.gameObject.name.Equals("CheeseCakeRefillButton"))
                    {
                        InGameState.instance.refillPopup.SetActive(true);
                        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                        InGameState.instance.refillButton.SetActive(true);
                        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                        instance.refillSpecialItem2.SetActive(false);
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                    }
                    // Targets are told apart by substrings of the collider name, tested in this
                    // order. A name containing both "Plate" and "Customer" is handled as a plate.
                    if (hit1.collider.gameObject.name.Contains("Plate"))
                    {

                        if (selectedObject != null)
                        {
                            // When no item is flagged as selected, the dragged object is placed on
                            // the plate. The main-dish flag latches: once true it is not
                            // recomputed.
                            if (!isItemSelected)
                            {

                                PutSelectedToTarget(hit1.collider.transform);
                                if (!Global.isMainDishMadeInKitchen)
                                {
                                    Global.isMainDishMadeInKitchen = CheckForMainDishMade();
                                }
                                // Only city 0 rechecks pasta on all plates and reruns the mission
                                // checks after a plate drop.
                                switch (Global.cityID)
                                {
                                    case 0:
                                        Global.isPastasInAllPlates = CheckForAllPastaOnPlates();
                                        MissionSystemManager.instance.CheckMissions();
                                        break;
                                }
                            }

                            else
                            {
                                // When an item is already selected, the plate drop is refused.
                                // shouldMove makes the object travel back through TraverseBack at
                                // the end.
                                shouldEnable = true;
                                if (selectedObject != null)
                                {
                                    shouldMove = true;
                                    // Each first-time order swaps its "drop here" hint for its
                                    // "ready" hint. The four checks are independent, so several
                                    // can fire on one release.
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
                        // The customer must be neither arriving nor leaving, and matching must be
                        // allowed. Cooked or burnt pasta and bread are never handed over directly.
                        // Their names are built from upgrade levels, for example ingredient level
                        // 2 with appliance level 1 gives "Ingredient5_Cooked2_1".
                        Transform targetCustomer = hit1.collider.transform;
                        MoveCustomer targetCustomerScript = targetCustomer.GetComponent<MoveCustomer>();
                        if (!targetCustomerScript.isComing && !targetCustomerScript.isGoing && canMatchWithCustomers && !selectedObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) && !selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) && !selectedObject.name.Equals("Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel) && !selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
                        {
                            // Note that itemSelected, not selectedObject, is passed as the product
                            // to check.
                            CheckProduct(targetCustomer, itemSelected.transform);
                        }
                        // Matching is switched off after every customer drop, so it must be turned
                        // on again before another drop can reach CheckProduct.
                        canMatchWithCustomers = false;
                        // The matched field, which this method only clears, decides between
                        // sending the item back and re-enabling it along with the customer's order
                        // scale.
                        if (!matched)
                        {
                            shouldEnable = true;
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
                        // Cleared here and again in the cleanup, so a match result never carries
                        // over to the next release.
                        matched = false;
                    }
                    else if (hit1.collider.gameObject.name.Contains("Storage"))
                    {
                        Transform targetStorage = hit1.collider.transform;
                        // Same name format as in the customer check. Only objects carrying exactly
                        // these names are accepted by a storage slot.
                        string cookedPasta = "Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
                        string cookedBread = "Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
                        // Objects whose name contains "Item" are never stored. Like a null
                        // selection, they return and are re-enabled.
                        if (selectedObject != null && !selectedObject.name.Contains("Item"))
                        {
                            if (selectedObject.name.Equals(cookedPasta) || selectedObject.name.Equals(cookedBread))
                            {
                                // Disabling the slot's collider marks it as filled, so later rays
                                // pass through it. A slot is re-enabled further down only when the
                                // item came out of a storage.
                                hit1.collider.enabled = false;
                                // The slot's first child shows the stored food. It takes over the
                                // dragged object's name, ID, current-level price, XP and sprite.
                                GameObject cookedIngredients = targetStorage.GetChild(0).gameObject;
                                cookedIngredients.SetActive(true);
                                if (selectedObject.name.Equals(cookedPasta))
                                {

                                    cookedIngredients.name = cookedPasta;
                                    cookedIngredients.GetComponent<IngredientDetails>().ID = 1;
                                    IngredientUpgrade pastaUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                                    cookedIngredients.GetComponent<IngredientDetails>().price = pastaUpgrade.price[pastaUpgrade.upgradeLevel];
                                    cookedIngredients.GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[1];
                                    cookedIngredients.transform.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<SpriteRenderer>().sprite;
                                    // The body is drawn at sorting order 8 and the sauce child at
                                    // 9, so the sauce renders over the food.
                                    cookedIngredients.GetComponent<SpriteRenderer>().sortingOrder = 8;
                                    // The sauce sprite comes from a different child depending on
                                    // the source. Items from a frying pan, or from other parents,
                                    // use "RedSauce", while items moved from another storage use
                                    // "Sauce".
                                    if (selectedObject.transform.parent != null)
                                    {
                                        if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                                        {//if frying pan has child as ingredient then
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                        else if (selectedObject.transform.parent.name.Contains("Storage"))
                                        {//if person is putting directly from storage
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("Sauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                        else
                                        {
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                    }

                                    // The stored pasta and its sauce are positioned from the
                                    // slot's own "RedSauce" template child and that child's first
                                    // child.
                                    Transform storageRedSauce = targetStorage.Find("RedSauce");
                                    cookedIngredients.transform.localPosition = storageRedSauce.localPosition;
                                    cookedIngredients.transform.GetChild(0).localPosition = storageRedSauce.GetChild(0).localPosition;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
                                }
                                else if (selectedObject.name.Equals(cookedBread))
                                {
                                    // Same steps as for pasta, but the bread uses ID 5,
                                    // "WhiteSauce" sprites and the slot's "WhiteSauce" template.
                                    cookedIngredients.name = cookedBread;
                                    cookedIngredients.GetComponent<IngredientDetails>().ID = 5;
                                    IngredientUpgrade breadUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5];
                                    cookedIngredients.GetComponent<IngredientDetails>().price = breadUpgrade.price[breadUpgrade.upgradeLevel];
                                    cookedIngredients.GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[5];
                                    cookedIngredients.transform.GetComponent<SpriteRenderer>().sprite = selectedObject.GetComponent<SpriteRenderer>().sprite;
                                    cookedIngredients.GetComponent<SpriteRenderer>().sortingOrder = 8;
                                    if (selectedObject.transform.parent != null)
                                    {
                                        if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                                        {//if frying pan has child as ingredient then
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                        else if (selectedObject.transform.parent.name.Contains("Storage"))
                                        {//if person is putting directly from storage
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("Sauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                        else
                                        {
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite;
                                            cookedIngredients.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 9;
                                        }
                                    }

                                    Transform storageWhiteSauce = targetStorage.Find("WhiteSauce");
                                    cookedIngredients.transform.localPosition = storageWhiteSauce.localPosition;
                                    cookedIngredients.transform.GetChild(0).localPosition = storageWhiteSauce.GetChild(0).localPosition;
                                    SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);

                                    // The first time white-sauce pasta reaches storage, its
                                    // first-time flag and ftue_temp_container[1] are set and the
                                    // analytics event is sent. Because of the flag, this happens
                                    // once.
                                    if (Global.IsFTUE028_WhiteSaucePastaFTUEDone == false)
                                    {
                                        Global.IsFTUE028_WhiteSaucePastaFTUEDone = true;

                                        Global.ftue_temp_container[1] = true;
                                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_whitesaucepasta_done);
                                    }
                                    // Storing the bread during the food warmer intro ends that
                                    // onboarding step and its drag animation.
                                    if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.foodWarmerIntro)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.foodWarmerIntro);
                                        OnBoarding.instance.ToggleDragAnimation();
                                        OnFinishWhitePastaOnBoarding();
                                    }

                                }
                                // Cleans up the source. A frying pan resets itself. A source
                                // storage slot gets its collider back, and the dragged object
                                // loses its ID and price and is renamed, so it no longer matches
                                // the cooked names.
                                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                                {
                                    selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                                }
                                else if (selectedObject.transform.parent != null)
                                {
                                    if (selectedObject.transform.parent.name.Contains("Storage"))
                                    {
                                        selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                                        selectedObject.GetComponent<IngredientDetails>().ID = -1;
                                        selectedObject.GetComponent<IngredientDetails>().price = 0;
                                        selectedObject.name = "Cooked Ingredients";
                                    }
                                }

                                // The dragged object is sent back to itemPos, emptied and hidden.
                                // Its scale must be restored from scaleX and scaleY before they
                                // are zeroed on the next lines.
                                selectedObject.transform.position = itemPos;
                                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                selectedObject.SetActive(false);
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                // Tells the auto cooker which slot was emptied: 0 for pasta and 1
                                // for bread, matched by name prefix. After a storage-to-storage
                                // move the object was renamed "Cooked Ingredients", so neither
                                // name matches.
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
                                // Dropping the reference ends the drag. Later null checks then
                                // skip this object.
                                selectedObject = null;
                            }
                            else
                            {
                                // Burnt pasta or bread only travels back. Any other ingredient
                                // travels back and is also re-enabled.
                                if (selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
                                {
                                    shouldMove = true;
                                }
                                else
                                {
                                    shouldMove = true;
                                    shouldEnable = true;
                                }
                            }
                        }
                        else
                        {

                            // With no selection, or with an "Item" object, the drop is refused and
                            // the object returns.
                            shouldMove = true;
                            shouldEnable = true;
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("DustBin"))
                    {
                        // The dustbin drop is handled entirely by HandleDustBin.
                        HandleDustBin();
                    }
                    else
                    {

                        // A drop on any other collider cancels the selection without plate
                        // checking.
                        if (selectedObject != null)
                        {
                            checkWithPlate = false;
                            resetSelected();
                        }

                    }
                }
            }
            else //if item is not moved
            {
                // For a plain tap, the item is re-enabled first. The ray comes from the camera
                // through the pointer with no distance limit and is stored in a local hit, leaving
                // hit1 untouched.
                EnableItem();
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    // Same refill popup handling as for a drag, applied to whatever the tap hit.
                    if (!hit.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
                    {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    if (isRefillButtonPressed && hit.collider.gameObject.name.Equals("CheeseCakeRefillButton"))
                    {
                        InGameState.instance.refillPopup.SetActive(true);
                        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                        InGameState.instance.refillButton.SetActive(true);
                        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                        instance.refillSpecialItem2.SetActive(false);
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                    }
                }
                // A tap never places anything, so any selected object is reset.
                if (selectedObject != null)
                {
                    checkWithPlate = false;
                    resetSelected();
                }
            }
        }
        // Per-release state is cleared here so the next gesture starts fresh.
        moved = false;
        matched = false;
        isRefillButtonPressed = false;
        // While special item 2 is used up, its refill button is shown. Sizes are recomputed only
        // on the release where the button first appears.
        if (Global.SI_2_Count <= 0)
        {
            if (refillSpecialItem2.activeSelf == false)
            {
                refillSpecialItem2.SetActive(true);
                InGameState.instance.ComputeSize();
            }
            SpecialItem2.instance.shadowObj[0].SetActive(false);
            // The "ran out" hint is shown only if neither out-of-stock onboarding is done and no
            // other onboarding is playing. The start time is read before the game is paused by
            // setting timeScale to 0.
            if (Global.isRanOutOfCheeseOnBoardingDone == false &&
                OnBoarding.instance.onBoardingPlaying == false && Global.isRanOutOfBruschettaOnBoardingDone == false)
            {
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
                Time.timeScale = 0;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ranOutOfCheeseCakes);
            }
        }
        // Every plate gets its original x and y scale back, keeping its z scale.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        // The one-hour-play achievement is checked on every release.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);
        // shouldMove is cleared before the coroutine starts, so the return trip runs once. Without
        // a pending return, the plate particles are turned on instead.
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
}
