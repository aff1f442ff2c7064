/*
 * Undoes the current selection of a kitchen object and gives drag feedback over customers.
 * resetSelected1 handles the selected object in one of two ways. A cooked or burnt pan item is
 * returned to its stored position with its pan and draw order restored; anything else is destroyed
 * and the serving slabs are shrunk back. Both paths restore the object's scale from scaleX/scaleY,
 * clear selectedObject and advance the tutorial prompts. CheckProductDelivery enlarges the
 * customer order icon that matches a dragged item and returns which icon it scaled and that icon's
 * base scale, so the caller can shrink it back later. The two methods share the class's selection
 * and scale fields.
 */
using UnityEngine;
using DG.Tweening;

public partial class KitchenManager : MonoBehaviour {

    #region TOUCH_INPUT
    /// <summary>
    /// Needs a non-null selectedObject, because the first thing read is its name. Both branches set
    /// selectedObject to null, so a second call for the same selection throws before doing
    /// anything.
    /// </summary>
    private void resetSelected1() {
        // Only four pan items count as matches: ingredient 1 or 5, either cooked or burnt. Their
        // names carry the current city's upgrade levels. Ingredient 1 appends only its ingredient
        // level. Ingredient 5 appends its ingredient level, an underscore and the level of
        // appliance 5. For example, ingredient level 2 with appliance level 3 gives
        // "Ingredient5_Cooked2_3". An item whose upgrade level has changed since it was spawned
        // will not match and falls to the destroy branch.
        if (selectedObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)
            || selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel)
             || selectedObject.name.Equals("Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel)
            || selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel)) {
            // An item whose direct parent holds a FryingPanDetails is sitting in a pan. The pan is
            // asked to reset its own state before the item is moved back below.
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails>()) {
                selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
                // Sorting order 4 for the item and 5 for its sauce child keeps any sauce drawn on
                // top of the ingredient.
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
                                
                // Red sauce is checked first, so if an item carried both sauce children only the
                // red one would be raised.
                if(selectedObject.transform.Find("RedSauce") != null) {
                    selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                } else if(selectedObject.transform.Find("WhiteSauce") != null) {
                    selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                }

                // Each onboarding step maps to one follow-up: the new prompt is displayed, then
                // the current one is hidden. Pan items in any other step leave the tutorial
                // unchanged.
                if (OnBoarding.instance.onBoardingPlaying) {
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourRedSauceHereMsg && OnBoarding.instance.orderedPastaFirstTime) {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapNPourRedSauceMsg);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourRedSauceHereMsg);
                    } else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourWhiteSauceHere) {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.whiteSauceIsReady);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourWhiteSauceHere);
                    } else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.foodWarmerIntro) {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.savedByFoodWarmer);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.foodWarmerIntro);
                    }
                }
            } else if(selectedObject.transform.parent != null && selectedObject.transform.parent.parent != null && selectedObject.transform.parent.parent.name.Equals("AutoCooker")) {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 4;

                if (selectedObject.transform.Find("RedSauce") != null) {
                    selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                } else if (selectedObject.transform.Find("WhiteSauce") != null) {
                    selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                }
            }

            // scaleX and scaleY must be read before they are zeroed. Swapping these lines would
            // shrink the item to zero width and height.
            selectedObject.transform.position = itemPos;            
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            // The hot plate sound plays only on this branch, when a pan item is put back.
            SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
            // Checked after the selection is cleared and regardless of the item's state. It runs
            // whenever the tutorial is playing and the burnt-pasta flag is set.
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime) {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
            }
        } else {
            // Any other selected object is treated as a throwaway copy. Unity's Destroy takes
            // effect at the end of the frame, so the scale write and the later field resets still
            // happen in this call.
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            // Every slab is set to the same platesOrignalScale on x and y, and its own z is kept.
            // This undoes any per-slab enlargement in one pass.
            for (int i = 0; i < slab.Length; i++) {
                slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
            }

            //InGameOnboardingMsg
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime) {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
            }

            // These prompt swaps are separate ifs, not else-ifs. If several first-time order flags
            // are true together, every matching drop prompt is replaced by its ready prompt in the
            // same call.
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime) {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
            }

            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime) {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
            }

            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime) {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
            }
        }
            
    }

    /// <summary>
    /// Looks at the order icons attached to a customer beyond its default children and enlarges
    /// each active icon that matches the dragged item. It returns the last icon scaled, its base
    /// scale and a flag. A customer with no extra children returns a fresh result with nothing set
    /// by this method.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item) {

        // A new result is created on every call, and its fields are filled only as icons are
        // examined. The caller therefore cannot assume objTransform is set unless isScaleCustomer
        // was set to true.
        ScaledDeliveryItems scaledDeliveryItem = new ScaledDeliveryItems();
        if (customer.childCount > CustomerHandler.customerDefaultChildCount) {
            // Walks from the last child down to index customerDefaultChildCount inclusive. For
            // example, with a default count of 3 and 5 children, it checks indices 4 and then 3.
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--) {
                // Inactive icons are skipped. Each active extra child is expected to carry a
                // ProductDetails, whose ID is compared against the item.
                if (customer.GetChild(i).gameObject.activeSelf) {
                    int customerChildID = customer.GetChild(i).GetComponent<ProductDetails>().ID;

                    // Items with a ProductManager all use scale slot 0 and are matched on
                    // productID. originalScale is set even when no icon matches.
                    if (item.GetComponent<ProductManager>()) {
                        if(scaledDeliveryItem != null) {
                            scaledDeliveryItem.originalScale = deliveryItemOrignalScale[0];
                        }
                        if (item.GetComponent<ProductManager>().productID == customerChildID) {
                            // A match jumps straight to base scale plus 0.05. It does not grow
                            // step by step like the drink cases.
                            customer.GetChild(i).transform.localScale = new Vector3(deliveryItemOrignalScale[0] + 0.05f, deliveryItemOrignalScale[0] + 0.05f, customer.GetChild(i).transform.localScale.z);
                            scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                            scaledDeliveryItem.originalScale = deliveryItemOrignalScale[0];
                            scaledDeliveryItem.isScaleCustomer = true;
                        }
                    } else if (item.GetComponent<ProductDetails>()) {

                        // The switch is keyed on the icon's ID, and each case also requires the
                        // dragged item's ID to be the same. The ID-to-slot mapping is 4 to 1, 7 to
                        // 2, 8 and 9 to 3, 10 to 4 and 11 to 5.
                        switch (customerChildID) {
                            case 4: //COFFEE
                                if (item.GetComponent<ProductDetails>().ID == 4) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[1];
                                    }
                                    // Each call multiplies the icon's current scale by scaleOnDrag
                                    // and clamps it between the base and the base plus
                                    // maxScaledSizeOfDeliveryItem. With base 0.5, factor 1.1 and
                                    // cap 0.1, repeated calls give 0.55, then 0.605 clamped to
                                    // 0.6, so the icon grows while dragging continues and stops at
                                    // the cap.
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);                                    
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[1];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;
                            case 7: //COKE
                                if (item.GetComponent<ProductDetails>().ID == 7) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                    }
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                    // For coke the icon is set to base plus 0.05 in one step, the
                                    // same fixed enlargement used for ProductManager items.
                                    customer.GetChild(i).transform.localScale = new Vector3(deliveryItemOrignalScale[2] + 0.05f, deliveryItemOrignalScale[2] + 0.05f, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;
                            case 8: //LEMON
                                if (item.GetComponent<ProductDetails>().ID == 8) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    }
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;
                            case 9: //ICE-CREAM
                                // Ice cream shares scale slot 3 with lemon, so both icons use the
                                // same base size.
                                if (item.GetComponent<ProductDetails>().ID == 9) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    }
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);                                    
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;
                            case 10: //ICED CHOCOLATE
                                // This assignment writes the shared field, not a local value.
                                // After an iced chocolate icon has been checked once, every later
                                // case in any call clamps to a 0.1 margin.
                                maxScaledSizeOfDeliveryItem = 0.1f;
                                if (item.GetComponent<ProductDetails>().ID == 10) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[4];
                                    }
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[4];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;
                            case 11: //LEMON TEA
                                // The same persistent 0.1 cap is written when a lemon tea icon is
                                // examined, even if the dragged item does not match it.
                                maxScaledSizeOfDeliveryItem = 0.1f;
                                if (item.GetComponent<ProductDetails>().ID == 11) {
                                    if (scaledDeliveryItem != null) {
                                        scaledDeliveryItem.originalScale = deliveryItemOrignalScale[5];
                                    }
                                    float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale[5], deliveryItemOrignalScale[5] + maxScaledSizeOfDeliveryItem);
                                    float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale[5], deliveryItemOrignalScale[5] + maxScaledSizeOfDeliveryItem);
                                    customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);
                                    scaledDeliveryItem.objTransform = customer.GetChild(i).transform;
                                    scaledDeliveryItem.originalScale = deliveryItemOrignalScale[5];
                                    scaledDeliveryItem.isScaleCustomer = true;
                                }
                                break;                                                                
                            // Icons with any other ID are never enlarged through a ProductDetails
                            // item.
                            default:
                                break;
                        }
                    }
                }
            }
        }

        // The loop never breaks, so every matching icon is enlarged. The result holds the last one
        // processed, which is the lowest matching index. Other enlarged icons are not recorded and
        // stay scaled.
        return scaledDeliveryItem;
    }

    #endregion
}
