/*
 * Handles the end of a tap or drag in the kitchen and the dumping of held objects into the bin.
 * OnMouseUpCustom1 is the release handler. It shows the source item again and classifies what was
 * held. For drag-and-drop input it then casts a ray under the dragged object to decide whether it
 * landed on a plate, a customer, the dust bin or nothing, and hands off to PutSelectedToTarget1,
 * CheckProduct or HandleDustBin. The shared fields selectedObject, itemSelected, isItemSelected,
 * moved, matched, wrongDelivery and shouldPlaySFX carry state between these steps, and most are
 * reset at the end of each release. TraverseBack slides a dropped object back and then runs the
 * same release handler, while the remaining methods drive a coin-collection tutorial and forward
 * achievement checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class PizzaKitchenManager : MonoBehaviour
{
    #region Line Select Movement
    /// <summary>
    /// Release handler. Order matters here: the source item's visuals are restored and the held
    /// object is classified before the early return, so these steps always run. The flag resets and
    /// sounds at the end run only when neither early return is taken.
    /// </summary>
    public void OnMouseUpCustom1()
    {
       

        if (itemSelected != null)
        {
            // A source item named exactly Item is shown again, and so is its parent's sprite
            // renderer if the parent has one.
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.SetActive(true);
                if (itemSelected.transform.parent.GetComponent<SpriteRenderer>())
                {
                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
            }
            // For a main beverage, the Shadow child of its parent is shown again; both the parent
            // and the Shadow child are checked for null first.
            if (itemSelected.name.Equals("Main Beverage"))
            {
                if (itemSelected.transform.parent != null)
                    if (itemSelected.transform.parent.Find("Shadow") != null)
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
            }
        }

        // Every slab returns to platesOrignalScale on x and y while keeping its own z scale, so no
        // slab keeps a changed size after the release.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }

        // The scaled object's original uniform scale is restored, and the reference is cleared
        // only when its transform still exists.
        if (scaledObj != null)
        {
            if (scaledObj.objTransform != null)
            {
                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                scaledObj = null;
            }
        }

        // These locals record what kind of object was released and are read only at the end to
        // choose a sound. At most one is set, because the component checks form an if/else chain.
        GameObject product = null;
        GameObject platesItem = null;
        GameObject ingredient = null;

        if (selectedObject != null)
        {
            if (selectedObject.GetComponent<ProductManager>())
            {
              

                product = selectedObject;
                if (itemSelected != null)
                {
                    if (itemSelected.transform.parent != null)
                    {
                        // A product whose source sits under a parent named with Slot is dropped
                        // from the sound selection, so it gets no plate-on-wood sound.
                        if (itemSelected.transform.parent.name.Contains("Slot"))
                        {
                            product = null;
                        }
                    }
                }
            }
            else if (selectedObject.GetComponent<IngredientDetails>())
            {
                ingredient = selectedObject;
            }
            else if (selectedObject.GetComponent<ProductDetails>())
            {
                platesItem = selectedObject;
            }
           
        }

        // While the result screen is up or GameManager.canGoInside is false, nothing is placed and
        // the resets at the end are skipped. moved, matched, wrongDelivery and shouldPlaySFX then
        // keep their values until a later release.
        if(resultScreen.activeSelf || !GameManager.canGoInside)
        {
            return;
        }

        // Only SelectAndPut input is resolved here. Any other input type goes straight to the
        // shared resets and sounds.
        if (inputType == InputType.SelectAndPut)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // moved separates a drag from a plain tap. A tap falls to the else branch, which
            // cancels the selection.
            if (moved == true)
            {
                // The ray starts at the dragged object's x and y at z = -5 and runs 5 units along
                // +z, up to z = 0. It hits what lies under the object's position, not under the
                // pointer.
                Vector3 rayOrigin = new Vector3 (selectedObject.transform.position.x, selectedObject.transform.position.y, -5);
                if (Physics.Raycast(rayOrigin, Vector3.forward, out hit1, 5.0f))
                {
                    // A drop on BG Overlay returns at once, leaving the selection and all
                    // end-of-release flags as they are.
                    if (hit1.collider.gameObject.name.Equals("BG Overlay"))
                    {
                        return;
                    }
                    // Collider names are matched by substring and tested in the order Plate,
                    // Customer, DustBin. Any name containing one of these words takes that branch.
                    if (hit1.collider.gameObject.name.Contains("Plate"))
                    {
                        if (selectedObject != null)
                        {
                            // With no source item, the dragged object is placed on the plate. With
                            // one, the source is shown again and the dragged object is destroyed
                            // after its scale is set back to scaleX and scaleY.
                            if (!isItemSelected)
                            {
                                PutSelectedToTarget1(hit1.collider.transform);
                            }
                            else
                            {
                                if (isItemSelected)
                                {
                                    itemSelected.SetActive(true);
                                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                                    itemSelected = null;
                                }
                                isItemSelected = false;
                                if (selectedObject != null)
                                {
                                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy(selectedObject);
                                    // The stored scale is zeroed and doScale set once the object
                                    // is destroyed, so nothing from this selection carries into
                                    // the next.
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;

                                    // During onboarding, each first-time order flag that is set
                                    // swaps its drop hint for its ready-to-serve hint. More than
                                    // one of these four checks can fire on the same release.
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
                        MoveCustomer moveCustomer = t.GetComponent<MoveCustomer>();
                        // The order is checked only against a customer that is neither arriving
                        // nor leaving, and only while canMatchWithCustomers is set. The flag is
                        // cleared right after, so one release gives at most one check.
                        if (!moveCustomer.isComing && !moveCustomer.isGoing && canMatchWithCustomers)
                        {
                            CheckProduct(t, itemSelected.transform);
                        }
                        canMatchWithCustomers = false;
                        // matched decides the outcome. Without a match, the source item is shown
                        // again and the selection reset. With one, the order display and every
                        // customer's scale are restored instead.
                        if (!matched)
                        {
                            if (isItemSelected)
                            {
                                itemSelected.SetActive(true);
                                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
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
                            for (int i = 0; i < scaleCustomers.Length; i++)
                               
                            {
                                // Each customer gets back its stored x and y scale with z set to
                                // 1. customerScaledObj is cleared on every pass of the loop.
                                scaleCustomers[i].customerobj.localScale =new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                customerScaledObj = null;
                            }
                            
                        }
                        // matched is cleared here so a later customer drop is judged afresh.
                        matched = false;
                    }
                    else if (hit1.collider.gameObject.name.Contains("DustBin"))
                    {
                        // The bin branch does all of its own cleanup. Its wrongDelivery = false
                        // silences the placement sounds further down.
                        HandleDustBin();
                    }
                    else
                    {
                        // A drop on any other collider cancels the selection, just as a tap does.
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
                if (selectedObject != null)
                {
                    // On a tap, resetSelected1 runs before the destroy, so it still sees the held
                    // object.
                    resetSelected1();
                    Destroy(selectedObject);
                    selectedObject = null;
                }

                if(isItemSelected)
                {
                    isItemSelected = false;
                    canMatchWithCustomers = false;

                    if (itemSelected.transform.name.Contains("SpecialItem2"))
                    {
                        // The shadow slot index is the number of truffles already used, clamped at
                        // zero. With totalChocolateTruffle 5 and ChocolateTruffleCount 3, slot 2
                        // is shown again.
                        int shadowSlot = Global.totalChocolateTruffle - Global.ChocolateTruffleCount;
                        if (shadowSlot < 0)
                        {
                            shadowSlot = 0;
                        }
                        SpecialItem2.instance.shadowObj[shadowSlot].gameObject.SetActive(true);
                    }


                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                    itemSelected.SetActive(true);
                    itemSelected = null;

                }

                // This catches a source item that is still set even though isItemSelected was
                // false.
                if (itemSelected != null)
                {
                    itemSelected.SetActive(true);
                    itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                    itemSelected = null;
                    isItemSelected = false;
                }
                canMatchWithCustomers = false;
            }
        }
        // Both flags are cleared on every release that gets this far, whatever branch ran.
        moved = false;
        matched = false;

        // The refill control is shown once the truffle count reaches zero. The activeSelf check
        // keeps ComputeSize from running again while it is already showing.
        if (Global.ChocolateTruffleCount <= 0 && !refillSpecialItem2.activeSelf)
        {
            refillSpecialItem2.SetActive(true);
            InGameState.instance.ComputeSize();
        }

        // wrongDelivery is true at the start of each release and HandleDustBin sets it false, so
        // no placement sound plays after a dump. Product and ingredient sounds also need
        // shouldPlaySFX; plate item sounds do not.
        if (product != null && wrongDelivery && shouldPlaySFX)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_ON_WOOD);
        }
        if (platesItem != null && wrongDelivery)
        {
            // Only plate item IDs 23, 24 and 25 have sounds. ID 23 plays two effects one after the
            // other, and any other ID plays nothing.
            switch (platesItem.GetComponent<ProductDetails>().ID)
            {
                case 24:
                    SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                    break;
                case 25:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;
                case 23:
                    SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                    SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                    break;
            }
        }
        if (ingredient != null && wrongDelivery && shouldPlaySFX)
        {
            // Ingredient IDs 10 to 13 share one sound, and other IDs are silent.
            switch (ingredient.GetComponent<IngredientDetails>().ID)
            {
                case 10:
                case 11:
                case 12:
                case 13:
                    SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                    break;

            }
        }
        // shouldPlaySFX is consumed and wrongDelivery set back to true here, so neither flag
        // carries into the next release unless an early return skipped this point.
        shouldPlaySFX = false;
        EnablePlateParticle();
        wrongDelivery = true;

    }


    /// <summary>
    /// Places the selection on a plate whose first child carries the ProductManager. An ingredient
    /// is passed by ID to SetPlateItemsForPizza, and if the plate then reports matched, the
    /// tutorial step for that product advances.
    /// </summary>
    void PutSelectedToTarget(Transform t)
    {
      
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForPizza(selectedObject.GetComponent<IngredientDetails>().ID);
        }
    
        // Product 12 advances the cheese steps and product 13 the olive step. The FTUE globals
        // make each analytics event fire once, even if a step is shown again.
        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            if (t.GetChild(0).GetComponent<ProductManager>().productID == 12)
            {
                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
                {
                    // Because of the else-if, at most one of the first two cheese steps advances
                    // per drop. All three cheese flags are cleared after any matched product 12
                    // drop, whether or not a step was shown.
                    if (isCheeseOnboarding1)
                    {
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzaAddSomeCheeseMsg);
                        OnBoarding.instance.previousBoardingID = InGameBoardingIDs.roundPizzaReadyForBakingMsg;
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaReadyForBakingMsg);
                        isCheeseOnboarding1 = false;
                        if (!Global.IsFTUE030_L2_FTUEPutSomeCheese_Done)
                        {
                            Global.IsFTUE030_L2_FTUEPutSomeCheese_Done = true;

                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_put_some_cheese_done);
                        }
                    }
                    else if (isCheeseOnboarding2)
                    {
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg);
                        OnBoarding.instance.previousBoardingID = InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg;
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg);
                        isCheeseOnboarding2 = false;
                        if (!Global.IsFTUE039_L2_FTUEPutSomeCheese2_Done)
                        {
                            Global.IsFTUE039_L2_FTUEPutSomeCheese2_Done = true;

                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_put_some_cheese2_done);
                        }
                    }




                }
                else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
                {
                    // The third cheese step belongs to the olive bake tutorial and only runs when
                    // the pizza-ordered branch above did not.
                    if (isCheeseOnboarding3)
                    {
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg);
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg);
                        isCheeseOnboarding3 = false;
                        if (!Global.IsFTUE050_L2_FTUEPutSomeCheese3_Done)
                        {
                            Global.IsFTUE050_L2_FTUEPutSomeCheese3_Done = true;

                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_put_some_cheese3_done);
                        }                       
                    }
                }
                isCheeseOnboarding1 = false;
                isCheeseOnboarding2 = false;
                isCheeseOnboarding3 = false;
            }
            if (t.GetChild(0).GetComponent<ProductManager>().productID == 13)
            {
                // The olive step needs its own flag plus the bake tutorial. The flag is cleared
                // after any matched product 13 drop, shown or not.
                if (isOliveOnboarding && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
                {
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.putOliveOnPizza);
                    OnBoarding.instance.previousBoardingID = InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg;
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg);
                    if (!Global.IsFTUE051_L2_FTUEAddSomeTomatoSauce_Done)
                    {
                        Global.IsFTUE051_L2_FTUEAddSomeTomatoSauce_Done = true;

                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_add_some_tomato_sauce_done);
                    }
                }
                isOliveOnboarding = false;
            }
        }
        // checkWithPlate is set on every call, matched or not, before resetSelected runs.
        checkWithPlate = true;
        resetSelected();
    }

    /// <summary>
    /// Placement used by the drag path. It passes an ingredient ID to the plate the same way, shows
    /// the source item again and clears the selection flags, then destroys the dragged object on a
    /// match or resets it otherwise.
    /// </summary>
    void PutSelectedToTarget1(Transform t)
    {
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForPizza(selectedObject.GetComponent<IngredientDetails>().ID);
        }
       if(itemSelected != null)
        {
            // Only a source named exactly Item gets its parent's sprite renderer back here, and
            // that parent is assumed to carry one.
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.SetActive(true);

                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected = null;
            canMatchWithCustomers = false;
            // moved is cleared here as well, and OnMouseUpCustom1 clears it again after this
            // returns.
            moved = false;


            isItemSelected = false;
        }


        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            // matched is cleared on the plate so the next drop there is judged afresh.
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        }
        else
        {
            resetSelected1();
        }
    }
    #endregion


    #region Dust Bin

    /// <summary>
    /// Discards the held object and charges its price. It first sets wrongDelivery false so
    /// OnMouseUpCustom1 plays no placement sound, plays the dump sound, and then picks a branch by
    /// name. Branches are tested in order. This matters because SpecialItem1 and SpecialItem2 also
    /// contain Item and must be caught before the generic Item branch.
    /// </summary>
    public void HandleDustBin()
    {
        // With nothing selected, only the achievement checks at the end run.
        if (selectedObject != null)
        {
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            // An ingredient qualifies only when its name carries this city's current upgrade
            // level. At level 2, Pepperoni_2 matches and Pepperoni_1 does not. Upgrade indices 5,
            // 4, 6 and 3 belong to pepperoni, olive, jalapeno and cheese.
            if (selectedObject.name.Contains("Pepperoni_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel)
                || selectedObject.name.Contains("Olive_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel)
                || selectedObject.name.Contains("Jalapeno_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel)
                || selectedObject.name.Contains("PizzaCheese_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel))
            {
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;

                int index = 0;
                // The upgrade index is recovered from the name prefix to look up the price. The
                // condition above guarantees that one prefix matches.
                if (selectedObject.name.Contains("Pepperoni_"))
                {
                    index = 5;
                }
                else if (selectedObject.name.Contains("Olive_"))
                {
                    index = 4;
                }
                else if (selectedObject.name.Contains("Jalapeno_"))
                {
                    index = 6;
                }
                else if (selectedObject.name.Contains("PizzaCheese_"))
                {
                    index = 3;
                }

                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[index];

                // A discard while coinsCollected is zero or less sets the zero-earnings flag and
                // checks that achievement. Every priced branch does this and adds one to the
                // per-level discard count.
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                // The shown deduction and coinsLost both use the price at the current upgrade
                // level. coinsLost is assigned, not added to.
                scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
            else if (selectedObject.name.Equals("Main Beverage"))
            {
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                    // The grandparent BeverageManager resets the dispenser identified by the
                    // source item's BeverageDispenser ID, and the source glass is then shown
                    // again.
                    itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Equals("Side Beverage1") || selectedObject.name.Equals("Side Beverage2"))
            {
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                    // Side beverages follow the same pattern through the grandparent IcedTea
                    // component and the source's IcedTeaDispencer ID.
                    itemSelected.transform.parent.parent.GetComponent<IcedTea>().ResetAfterRightDelivery(itemSelected.GetComponent<IcedTeaDispencer>().ID);
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("Appetizer"))
            {
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
					// Unlike the beverage branches, the appetizer and special item branches hide
					// the source before the manager's ResetAfterRightDelivery runs.
					itemSelected.SetActive(false);
                itemSelected.transform.parent.transform.parent.GetComponent<PotatoWedgesManager>().ResetAfterRightDelivery();
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("SpecialItem1"))
            {
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;


                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
					itemSelected.SetActive(false);
                // SpecialItem1 and SpecialItem2 find their manager on the source's direct parent
                // rather than on its grandparent.
                itemSelected.transform.parent.GetComponent<SpecialItem1>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("SpecialItem2"))
            {
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
					itemSelected.SetActive(false);
                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("Item") && itemSelected != null)
            {
                itemSelected.GetComponent<SpriteRenderer>().sprite = null;
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;

                if (itemSelected.transform.parent.GetComponent<SpriteRenderer>())
                {
                    itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                }
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;

                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;

                scoreDeduction.text = "-" + itemSelected.GetComponent<ProductManager>().productPrice;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = itemSelected.GetComponent<ProductManager>().productPrice;
                    // A source whose parent is neither a plate nor an oven gets no holder reset,
                    // but it is still charged and reset.
                    if (itemSelected.transform.parent.GetComponent<PlateDetails>())
                {
                    itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
                }
                else if (itemSelected.transform.parent.GetComponent<PizzaOven>())
                {
                    itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInRightPlace();
                }
                itemSelected.GetComponent<ProductManager>().Reset();
                itemSelected = null;
                isItemSelected = false;

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }

        }

        // Both discard-count achievements are checked on every call, even when nothing was
        // discarded.
        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }
    #endregion



    #region Onboarding Collect Coins
    /// <summary>
    /// Counts coins that are active and assigned a place, skipping placeID -1. This only happens
    /// before the collect-all-coins tutorial is marked done.
    /// </summary>
    void CheckAllCoinsCollected()
    {
        if (!Global.isCollectAllCoinsOnBoardingDone)
        {
            int placesFilled = 0;
            for (int i = 0; i < CustomerSpawnHandler.instance.coinObj.Length; i++)
            {
                if (CustomerSpawnHandler.instance.coinObj[i].GetComponent<CoinValue>().placeID != -1 && CustomerSpawnHandler.instance.coinObj[i].gameObject.activeSelf)
                {
                    placesFilled++;
                }
            }
            // The hint fires at exactly three filled places; four or more does not trigger it. It
            // also marks onboarding as playing, disables the timer and records when it started.
            if (placesFilled == 3 && !Global.isCollectAllCoinsOnBoardingDone)
            {
                StartCoroutine(DelayCoinCollect());

                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
            }
        }
    }
    /// <summary>
    /// Starts the delayed coin hint, then waits 0.25 s of scaled time and sets Time.timeScale to 0.
    /// The game stays paused until other code restores the time scale.
    /// </summary>
    IEnumerator DelayCoinCollect()
    {
        StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1));
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;

    }
    #endregion

    #region Traverse Back

    /// <summary>
    /// Slides the selected object back toward destinationPos at Global.traverseBackSpeed units per
    /// second, then finishes as a normal release.
    /// </summary>
    IEnumerator TraverseBack()
    {
        if (selectedObject != null)
        {
            // The loop stops within 0.5 units of the target rather than exactly on it. At speed 10
            // and 60 frames per second, each step covers about 0.17 units.
            while (Vector2.Distance(selectedObject.transform.position, destinationPos) > 0.5f)
            {
                // Vector2.MoveTowards returns a Vector2, so assigning it to position sets the
                // object's z to 0 on the first step.
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame();
            }
            // OnMouseUpCustom1 then resolves the drop at the new position. No release runs when
            // nothing was selected at the start.
            OnMouseUpCustom1();
        }
    }
    #endregion

    #region Achievements
    /// <summary>
    /// These thin wrappers forward timed-serving checks to MissionSystemManager or
    /// CustomAchievementsManager, where the counting and timing are kept.
    /// </summary>
    void CheckNoOfPizzaServedIn10Seconds()
    {
        MissionSystemManager.instance.CheckNoOfPizzaServedIn10Seconds();
    }
    void ChecknoOfLemonIcedTeaServedIn7Seconds()
    {
        MissionSystemManager.instance.ChecknoOfLemonIcedTeaServedIn7Seconds();
    }
    void ChecknoOfChickenWingsServedIn8Seconds()
    {
        MissionSystemManager.instance.ChecknoOfChickenWingsServedIn8Seconds();
    }

    void ChecknoOfPizzaServedIn5Seconds()
    {
        MissionSystemManager.instance.ChecknoOfPizzaServedIn5Seconds();
    }
    void CheckNoOfCustomerServedIn3Secs()
    {
        CustomAchievementsManager.instance.CheckCustomerServedIn3Sec();
    }
    #endregion
}
