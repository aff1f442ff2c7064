/*
 * Ends a drag-and-drop interaction in the pizza kitchen by restoring the table slabs to their
 * resting scale and moving the onboarding tutorial on to its next prompt; it also picks out which
 * of a customer's order items matches a dragged item so that it can be enlarged. resetSelected
 * either destroys the selection or lets it move back, depending on the shared ProductManager.added
 * flag and checkWithPlate. resetSelected1 always destroys selectedObject and clears the drag scale
 * state. Both then run the same onboarding checks, with a difference in the cheese branch.
 * CheckProductDelivery is separate: it scales matching order items and reports what it scaled.
 */
using UnityEngine;

public partial class PizzaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Chooses between destroying and returning the current selection, then resets slab scales and
    /// onboarding prompts. It leaves selectedObject and the drag scale values untouched, unlike
    /// resetSelected1.
    /// </summary>
    void resetSelected()
    {
        // Both flags must be set for the selection to be destroyed; they are cleared together
        // here, so the next call starts from false for both.
        if (ProductManager.added && checkWithPlate)
        {
            ProductManager.added = false;
            checkWithPlate = false;
            DestroySelected();
        }
        else
        {
            // Any other combination only flags the selection to move, and both flags keep their
            // values.
            shouldMove = true;
        }

        // Each slab goes back to platesOrignalScale on x and y; z keeps its current value, so only
        // the 2D size changes.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        // pizza in advance + ON_BOARDING 
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            // Only one of these two prompt swaps can run per call, chosen by the prompt currently
            // shown.
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceReadyMsg);
            }
            // normal pizza + ON_BOARDING
            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaReadyToServeMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzaReadyToServeMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaIsDoneBakingMsg);
            }
        }
        // pizza in advance + on placing pizza in oven
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            // This block has the same condition as the previous one but is a separate if, so one
            // call can run a swap from each block.
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaReadyForBakingMsg);
            }

            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceDragMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceDragMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg);
            }
        }

        // cheese added for pizza in advance + ON_BOARDING
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            // Here the cheese flags are only cleared, with no prompt shown; resetSelected1 shows
            // the matching cheese prompt as well. Only the first flag that is set is cleared.
            if (isCheeseOnboarding1)
            {
                isCheeseOnboarding1 = false;
            }
            else if (isCheeseOnboarding2)
            {
                isCheeseOnboarding2 = false;
            }
        }
        else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
        {
            // These four checks are independent ifs, so several prompts can be hidden or shown in
            // one call. isCheeseOnboarding3 is not cleared here, so its prompt is shown again on
            // every call while it stays true.
            if (isCheeseOnboarding3)
            {
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg);
            }
            if (isOliveOnboarding)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.putOliveOnPizza);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg);
            }
            // These two checks test previousBoardingID, not currentBoardingID.
            if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaDragMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg);
            }
            if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg);
            }
        }
    }
    /// <summary>
    /// Drops the selection for good: it resets any oven that holds the selected item, restores and
    /// destroys selectedObject, and clears the drag scale state before running the onboarding
    /// checks. selectedObject must be non-null here, because it is used without a check.
    /// </summary>
    void resetSelected1()
    {
        // The && chain stops at the first failed test, so the parent is only read when
        // itemSelected exists, and GetComponent is only called when a parent exists.
        if (isItemSelected && itemSelected != null && itemSelected.transform.parent != null && itemSelected.transform.parent.GetComponent<PizzaOven>())
        {
            itemSelected.transform.parent.GetComponent<PizzaOven>().ResetAfterPuttingInWrongPlace();
        }
        // The stored scaleX and scaleY are put back before Destroy; Unity removes the object at
        // the end of the frame, so the old size is seen until then.
        selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
        Destroy(selectedObject);
        // The zeroed scales and doScale = true let the next drag record a fresh original size.
        scaleX = 0;
        scaleY = 0;
        doScale = true;
        selectedObject = null;
        // Same slab reset as in resetSelected.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        // pizza in advance + ON_BOARDING 
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            // These prompt swaps are the same as in resetSelected.
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceReadyMsg);
            }
            // normal pizza + ON_BOARDING
            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaReadyToServeMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzaReadyToServeMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaIsDoneBakingMsg);
            }
        }
        // pizza in advance + on placing pizza in oven
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaReadyForBakingMsg);
            }

            else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceDragMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceDragMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg);
            }
        }

        // cheese added for pizza in advance + ON_BOARDING
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime)
        {
            // Unlike resetSelected, clearing a cheese flag here also shows the add-cheese prompt
            // for that tutorial. Only the first flag that is set is handled.
            if (isCheeseOnboarding1)
            {
                isCheeseOnboarding1 = false;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.roundPizzaAddSomeCheeseMsg);
            }
            else if (isCheeseOnboarding2)
            {
                isCheeseOnboarding2 = false;
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pizzaInAdvanceAddCheeseMsg);
            }
        }
        else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial)
        {
            // This branch matches resetSelected exactly.
            if (isCheeseOnboarding3)
            {
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddCheeseMsg);
            }
            if (isOliveOnboarding)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.putOliveOnPizza);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaAddTomatoSauceToPizzaMsg);
            }
            if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaDragMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg);
            }
            if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg);
            }
        }
    }

    /// <summary>
    /// Scans a customer's order items for ones that match the dragged item, enlarges each match
    /// within set limits, and returns the scaled transform with its resting scale. The result has
    /// isScaleCustomer set only when a match was scaled.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
    {
        ScaledDeliveryItems scaledItems = new ScaledDeliveryItems();
        // Children beyond customerDefaultChildCount are taken as order items. With no such
        // children, the new ScaledDeliveryItems is returned as it was constructed.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            // Runs from the last child down to index customerDefaultChildCount. Every matching
            // child is scaled, but objTransform is overwritten each time, so it ends up as the
            // matching child with the lowest index.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                if (customer.GetChild(i).gameObject.activeSelf)
                {
                    // Each active order child must carry ProductDetails, because ID is read
                    // without a check.
                    var productID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
                    // if player delivers the SLICE 
                    if (item.GetComponent<ProductManager>())
                    {
                        if (scaledItems != null)
                        {
                            // For a slice, originalScale is set to index 0 even when no child
                            // matches.
                            scaledItems.originalScale = deliveryItemOrignalScale[0];
                        }
                        // if customer requires SLICE and player delivers SLICE
                        if (item.GetComponent<ProductManager>().isItemPrepared) // if delivered sliced item not kept on slabs, then it will be not able to go in customer hand
                        {
                            if (item.GetComponent<ProductManager>().productID == productID)
                            {
                                // The new scale is limited to between the original and the
                                // original times scaleOnDrag. For example, with an original of 0.5
                                // and scaleOnDrag 1.2, a child at 0.5 becomes 0.6; calling again
                                // gives 0.72, which is clamped back to 0.6, so repeated calls
                                // don't keep growing it.
                                float scaleX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                                float scaleY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                                customer.GetChild(i).transform.localScale = new Vector3(scaleX, scaleY, customer.GetChild(i).transform.localScale.z);
                                scaledItems.objTransform = customer.GetChild(i).transform;
                                scaledItems.originalScale = deliveryItemOrignalScale[0];
                                scaledItems.isScaleCustomer = true;
                            }
                        }
                    }

                    // if player delivers the prepared pizza dough 
                    else if (item.GetComponent<ProductDetails>())
                    {
                        // The case is chosen by the customer's required ID, and the dragged item's
                        // ID must be the same. IDs 23, 24 and 25 use deliveryItemOrignalScale
                        // indexes 1, 2 and 5.
                        switch (productID)
                        {
                            case 23:
                                if (item.GetComponent<ProductDetails>().ID == 23)
                                {
                                    if (scaledItems != null)
                                    {
                                        scaledItems.originalScale = deliveryItemOrignalScale[1];
                                    }
                                    // Unlike the slice case, the upper limit adds
                                    // maxScaledSizeOfDeliveryItem to the original instead of
                                    // multiplying.
                                    float scaleX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    float scaleY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleX, scaleY, customer.GetChild(i).transform.localScale.z);
                                    scaledItems.objTransform = customer.GetChild(i).transform;
                                    scaledItems.originalScale = deliveryItemOrignalScale[1];
                                    scaledItems.isScaleCustomer = true;
                                }
                                break;
                            case 24:
                                if (item.GetComponent<ProductDetails>().ID == 24)
                                {
                                    if (scaledItems != null)
                                    {
                                        scaledItems.originalScale = deliveryItemOrignalScale[2];
                                    }
                                    // ID 24 isn't clamped: it is set straight to its original plus
                                    // 0.05, so repeated calls give the same size.
                                    customer.GetChild(i).transform.localScale = new Vector3(deliveryItemOrignalScale[2] + 0.05f, deliveryItemOrignalScale[2] + 0.05f, customer.GetChild(i).transform.localScale.z);
                                    scaledItems.objTransform = customer.GetChild(i).transform;
                                    scaledItems.originalScale = deliveryItemOrignalScale[2];
                                    scaledItems.isScaleCustomer = true;
                                }
                                break;
                            case 25:
                                // This assignment writes the shared field whether or not the item
                                // matches, so later ID 23 matches also use 0.63 as their upper
                                // margin.
                                maxScaledSizeOfDeliveryItem = 0.63f;
                                if (item.GetComponent<ProductDetails>().ID == 25)
                                {
                                    if (scaledItems != null)
                                    {
                                        scaledItems.originalScale = deliveryItemOrignalScale[5];
                                    }
                                    float scaleX = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[5], deliveryItemOrignalScale[5] + maxScaledSizeOfDeliveryItem);
                                    float scaleY = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[5], deliveryItemOrignalScale[5] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(scaleX, scaleY, customer.GetChild(i).transform.localScale.z);
                                    scaledItems.objTransform = customer.GetChild(i).transform;
                                    scaledItems.originalScale = deliveryItemOrignalScale[5];
                                    scaledItems.isScaleCustomer = true;
                                }
                                break;
                        }
                    }
                }
            }
        }
        // isScaleCustomer tells the caller whether objTransform points at a scaled order item that
        // must later go back to originalScale.
        return scaledItems;
    }
}
