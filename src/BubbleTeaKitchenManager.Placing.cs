/*
 * Handles the drop of a dragged kitchen object onto a glass or plate. PutSelectedToTarget passes
 * ingredient IDs to the target's ProductManager, fills glasses with juice and frees the juice
 * maker, boba steamer or topping spoon the item came from. PutSelectedToTarget1 adds the
 * ingredient, restores any hidden source item and then destroys the dragged copy. Both end in a
 * reset helper (resetSelected, resetSelected1 or DestroySelected) that clears the shared selection
 * state (selectedObject, ingredientobject, scaleX/scaleY, doScale, shouldMove) and puts glasses
 * back to platesOrignalScale. CheckProductDelivery enlarges a customer's order icon when the held
 * item's ID matches it and returns that icon.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Firebase.Analytics;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Expects selectedObject to be set and t's first child to carry a ProductManager. The generic
    /// ingredient check and the name-based branches are separate if statements, so an object with
    /// IngredientDetails whose name also marks it as juice, topping or boba is added to the plate
    /// and then runs its branch too.
    /// </summary>
    void PutSelectedToTarget(Transform t)
    {
        // Stops the dragged object from following the pointer while the drop is processed;
        // resetSelected may turn it back on at the end.
        shouldMove = false;
        
        if (selectedObject.GetComponent<IngredientDetails>()) // for ingredients
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ON_PLATE);
            // Passes the ingredient's ID to the glass, which records it as part of the bubble tea
            // being built.
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForBubbleTea(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        if (selectedObject.name.Contains("_Juice")) // for juices
        {
            // The filled-glass sprite is chosen by the current city's upgrade level of appliance
            // slot 1, so glassfilledSprite needs one entry per reachable level; for example level
            // 2 shows glassfilledSprite[2].
            t.GetChild(0).GetComponent<SpriteRenderer>().sprite = glassfilledSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
            t.GetChild(0).GetComponent<ProductManager>().isjuicefilled = true;
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
            int itemid = selectedObject.GetComponent<IngredientDetails>().ID;
            // The chosen ID depends only on the object's name, with the first matching name
            // winning; a name matching none keeps the ID from IngredientDetails.
            if (selectedObject.name.Contains("Blueberry_blackberry_juice"))
            {
                itemid = 6;
            }
            else if (selectedObject.name.Contains("Coconut_Vanila_Juice"))
            {
                itemid = 3;
            }
            else if (selectedObject.name.Contains("Strawberry_Raspberry_Juice"))
            {
                itemid = 7;
            }
            else if (selectedObject.name.Contains("Taro_Lavender_Juice"))
            {
                itemid = 2;
            }
            else if (selectedObject.name.Contains("Lime_Matcha_Juice"))
            {
                itemid = 1;
            }
            else if (selectedObject.name.Contains("Mango_PassionFruit_Juice"))
            {
                itemid = 4;
            }
            // Frees the juice maker the drink was taken from: its ready flag is set, its empty-jug
            // object is shown and its JuiceDetails stops reporting a ready item. ingredientobject
            // must still point at a child of that maker here.
            JuiceMaker.instance.isjuiceMakersReady[ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID] = true;
            JuiceMaker.instance.juiceMakers[ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID].juiceMakerJuiceEmpty.SetActive(true);
            ingredientobject.transform.parent.GetComponent<JuiceDetails>().isItemReady = false;
            // Clearing ingredientobject here keeps the general juice-maker release after the
            // branches from running a second time.
            ingredientobject = null;
            // The stored scale is written back before Destroy, which Unity carries out at the end
            // of the frame, so the object keeps its normal size until then. The zeroed scale
            // values and raised doScale leave no scale data for the next selection.
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            shouldMove = false;
            selectedObject = null;
        }
        else if (selectedObject.name.Contains("WhippedCream_"))
        {
            // Whipped cream goes onto the glass by showing the spoon object rather than adding an
            // ID to the plate. ProductManager.added is set so that resetSelected takes its destroy
            // path below.
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
            int itemid = selectedObject.GetComponent<IngredientDetails>().ID;
            
            
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            shouldMove = false;
            whipperedcreamSpoonOnIcecream.SetActive(true);
            ProductManager.added = true;
        }
        else if (selectedObject.name.Contains("Fruit_Garnish_"))
        {
            // Fruit garnish follows the same path as whipped cream: the dragged copy is destroyed,
            // the same spoon object is shown and ProductManager.added is set.
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
            int itemid = selectedObject.GetComponent<IngredientDetails>().ID;
           

            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            shouldMove = false;
            whipperedcreamSpoonOnIcecream.SetActive(true);
            ProductManager.added = true;
        }
        else if (selectedObject.name.Contains("Boba_"))
        {
            // The digit in the name picks the steamer slot, checked in the order 1, 2, 3: "1"
            // frees boba[0], "2" boba[1], "3" boba[2]. A name with none of these digits frees no
            // slot.
            if (selectedObject.name.Contains("1")) // for boba ingredients
            {

                // The slot is deactivated but its renderer and collider are switched back on, so
                // it is visible and can be clicked as soon as it is activated again.
                BobaSteamer.instance.boba[0].SetActive(false);
                BobaSteamer.instance.boba[0].GetComponent<SpriteRenderer>().enabled = true;
                BobaSteamer.instance.boba[0].GetComponent<BoxCollider>().enabled = true;
            }

            else if (selectedObject.name.Contains("2")) // for boba ingredients
            {
                BobaSteamer.instance.boba[1].SetActive(false);
                BobaSteamer.instance.boba[1].GetComponent<SpriteRenderer>().enabled = true;
                BobaSteamer.instance.boba[1].GetComponent<BoxCollider>().enabled = true;

            }
            else if (selectedObject.name.Contains("3")) // for boba ingredients
            {
                BobaSteamer.instance.boba[2].SetActive(false);
                BobaSteamer.instance.boba[2].GetComponent<SpriteRenderer>().enabled = true;
                BobaSteamer.instance.boba[2].GetComponent<BoxCollider>().enabled = true;

            }
            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
            int itemid = selectedObject.GetComponent<IngredientDetails>().ID;
            
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            shouldMove = false;
            // With the auto cooker on, any pending Invoke of StartBobaSteamerAutocooker is
            // cancelled before the steamer is restarted, and targetBobaSteamer is set to 1 first.
            if (Global.isAutoCookerEnabledForBubbleTea)
            {
                targetBobaSteamer = 1;
                CancelInvoke("StartBobaSteamerAutocooker");
                StartAutomaticallyBobaSteamer();
            }
        }
        // Handles every branch that left ingredientobject set, for example a plain ingredient
        // taken from a juice maker, and frees that maker the same way the juice branch does.
        if (ingredientobject != null)
        {
            JuiceMaker.instance.isjuiceMakersReady[ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID] = true;
            JuiceMaker.instance.juiceMakers[ingredientobject.transform.parent.GetComponent<JuiceDetails>().ID].juiceMakerJuiceEmpty.SetActive(true);
            ingredientobject.transform.parent.GetComponent<JuiceDetails>().isItemReady = false;
            ingredientobject = null;
        }
        // Clears the plate's matched flag so a match found on an earlier drop does not carry over
        // to the next one.
        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        }
        // Setting checkWithPlate just before resetSelected lets it destroy the selection when a
        // topping branch has set ProductManager.added.
        checkWithPlate = true;
        resetSelected();

    }
    /// <summary>
    /// Unlike PutSelectedToTarget, this path does not clear shouldMove, play a sound or treat
    /// juices, toppings or boba by name. It ends with selectedObject destroyed on both branches.
    /// </summary>
    void PutSelectedToTarget1(Transform t)
    {
        
        if (selectedObject.GetComponent<IngredientDetails>()) // for ingredients
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForBubbleTea(selectedObject.GetComponent<IngredientDetails>().ID);
        }
        if (itemSelected != null)
        {
            // A source object named "Item" is reactivated and its parent's renderer is shown
            // again; every selected item gets its own renderer back. The customer-matching and
            // selection flags are then cleared.
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.SetActive(true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled=true;
            }
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            
            
            itemSelected = null;
            canMatchWithCustomers = false;
            moved = false;
            isItemSelected = false;
        }
        // When the plate reports a match, the dragged copy is destroyed here and the flag is
        // cleared. This path leaves glass scales and onboarding as they are; resetSelected1
        // handles both otherwise.
        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        }
        else
        {
            resetSelected1();
        }

    }
    /// <summary>
    /// Two outcomes: if a topping was placed (added) during this drop (checkWithPlate), both flags
    /// are cleared and the selection is destroyed. Otherwise shouldMove is turned back on so the
    /// object can be dragged again.
    /// </summary>
    void resetSelected()
    {

        if(ProductManager.added && checkWithPlate)
        {
        ProductManager.added=false;
            checkWithPlate=false;
            DestroySelected();
        }
        else
        {
            shouldMove=true;
        }
        // Glass scales are only reset when Index is 0; for other Index values the glasses keep
        // whatever scale they were given while dragging.
        if (Index == 0)
        {
            for (int i = 0; i < glass.Length; i++)
            {
                glass[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, glass[i].transform.localScale.z);
            }
        }
    }
    /// <summary>
    /// Expects selectedObject to be non-null, because its transform is read before anything is
    /// checked. It destroys the object, resets every glass and moves the tutorial forward.
    /// </summary>
    void resetSelected1()
    {
        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
        Destroy(selectedObject);
        scaleX = 0;
        scaleY = 0;
        selectedObject = null;
        doScale = true;
        for (int i = 0; i < glass.Length; i++)
        {
            glass[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, glass[i].transform.localScale.z);
        }

        // Each of the three checks swaps one tutorial step for its follow-up drag step: lime
        // matcha, whipped cream and boba. They only run while onboarding is playing and that step
        // is the current one.
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceLimematchaOnGlass)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceLimematchaOnGlass);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragLimemtchaOnGlass);
        }

        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWhippedCream)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWhippedCream);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWhippedcream);
        }

        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WhiledragingBoba)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WhiledragingBoba);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBobaToGlass);
        }
    }
    /// <summary>
    /// The public reset used by resetSelected and other callers. It does nothing when nothing is
    /// selected, and otherwise restores the scale, destroys the object and resets all glasses to
    /// platesOrignalScale.
    /// </summary>
    public void DestroySelected()
    {
        
        if (selectedObject != null)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            for (int i = 0; i < glass.Length; i++)
            {
                glass[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, glass[i].transform.localScale.z);
            }
        }
    }

    /// <summary>
    /// A lighter reset that only destroys and clears selectedObject. The scale values, doScale and
    /// glass scales stay as they are.
    /// </summary>
    public void DestroySelectedForWaffleSlabIngriedient()
    {
        if (selectedObject != null) // just to destroy selected object.
        {
            Destroy(selectedObject);
            selectedObject = null;
        }
    }
    /// <summary>
    /// Scans the customer's order icons, which are the children after the first
    /// customerDefaultChildCount, from last to first and skips inactive ones. Each active icon
    /// whose ProductDetails ID matches the held item is enlarged. The result records the last
    /// matching icon visited, which is the one with the lowest index, and its base scale. If
    /// nothing matches, isScaleCustomer and objTransform keep the values new ScaledDeliveryItems()
    /// gives them.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
    {
        ScaledDeliveryItems scaledDeliveryItem = new ScaledDeliveryItems();
        // With no more children than customerDefaultChildCount, the customer has no order icons
        // and the empty result is returned.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {

                if (customer.GetChild(i).gameObject.activeSelf)
                {
                    int myDeliveryID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    // The item's type is checked in this order: a ProductManager on the item
                    // itself, then ProductDetails on its first child, then ProductDetails on the
                    // item.
                    if (item.GetComponent<ProductManager>()) // if item is plate
                    {
                        // For a plate, the base scale is recorded for every active icon it is
                        // checked against, even one that does not match.
                        if (scaledDeliveryItem != null)
                            scaledDeliveryItem.originalScale = deliveryItemOrignalScale[0];

                        if (item.GetComponent<ProductManager>().productID == myDeliveryID)
                        {
                            // Each call multiplies the current scale by scaleOnDrag and clamps it
                            // between the base scale and base times scaleOnDrag. For example, with
                            // base 0.5 and scaleOnDrag 1.2, 0.5 becomes 0.6 and further calls stay
                            // at 0.6.
                            float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                            float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                            customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                            scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                            scaledDeliveryItem.originalScale = deliveryItemOrignalScale[0];
                            scaledDeliveryItem.isScaleCustomer = true;

                        }
                    }
                    else if (item.transform.childCount > 0 && item.transform.GetChild(0).GetComponent<ProductDetails>())
                    {
                        // Only ID 528 is checked on the child path; other IDs leave the icon
                        // unchanged.
                        switch (myDeliveryID)
                        {
                            case 528:
                                if (item.transform.GetChild(0).GetComponent<ProductDetails>().ID == 528)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];

                                    // For non-plate items the upper limit is added rather than
                                    // multiplied. For example, with base 0.4 and
                                    // maxScaledSizeOfDeliveryItem 0.12, the scale grows by a
                                    // factor of scaleOnDrag per call until it stops at 0.52.
                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }


                                break;
                            default:
                                break;
                        }
                    }
                    else if (item.GetComponent<ProductDetails>())
                    {
                        switch (myDeliveryID)
                        {
                            // Each case enlarges the icon only when the item's own ID equals the
                            // ordered ID. IDs 524 and 525 share base slot 3, 526 uses slot 2, 527
                            // slot 4 and 530 slot 1.
                            case 524:
                                if (item.GetComponent<ProductDetails>().ID == 524)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];

                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    scaledDeliveryItem.isScaleCustomer = true;



                                }


                                break;
                            case 525:
                                if (item.GetComponent<ProductDetails>().ID == 525)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];

                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }

                                break;
                            case 526: // for whipperedcream.
                                if (item.GetComponent<ProductDetails>().ID == 526)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];

                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }

                                break;
                            case 527: // for fruitgarnish
                                if (item.GetComponent<ProductDetails>().ID == 527)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[4];

                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y  * scaleOnDrag, deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[4];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }


                                break;
                            case 530:
                                // The shared maxScaledSizeOfDeliveryItem is set to 0.12 whenever
                                // an active icon has ID 530, even before the item's ID is
                                // compared. That value then stays in place for later clamps in the
                                // other cases as well.
                                maxScaledSizeOfDeliveryItem = 0.12f;

                                if (item.GetComponent<ProductDetails>().ID == 530)
                                {
                                    if (scaledDeliveryItem != null)
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[1];

                                    float scaleValueX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    float scaleValueY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[1];
                                    scaledDeliveryItem.isScaleCustomer = true;




                                }


                                break;

                            default:
                                break;
                        }
                    }
                }
            }
        }
        // The caller gets back the icon that was scaled and its base scale, so it can shrink the
        // icon back to originalScale later.
        return scaledDeliveryItem;
    }
}
