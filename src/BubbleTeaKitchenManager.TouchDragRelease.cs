/*
 * Moves a dragged kitchen object under the pointer and resolves where it lands when the pointer is
 * released. OnMouseDragCustom runs on each drag frame in SelectAndPut mode. It repositions the
 * selected object, raises its sorting order, and casts rays forward along +Z from it to give hover
 * feedback: the dustbin lid opens, a suitable glass grows, and a suitable customer grows.
 * OnMouseUpCustom undoes that feedback. It then either places the ingredient on a glass, offers
 * the item to a customer, discards it, or sends it back. The two methods share state through
 * fields. moved is set while dragging and picks the drop or tap branch on release. scaledObj and
 * customerScaledObj carry hover scaling from one drag frame to the next. shouldMove chooses
 * between the TraverseBack coroutine and EnablePlateParticle at the end of the release.
 */
using System;
using Firebase.Analytics;
using UnityEngine;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Does nothing while resultScreen is active or GameManager.canGoInside is false. Otherwise it
    /// works only when inputType is SelectAndPut and selectedObject is non-null. Every other field
    /// touched below assumes that object exists for the whole frame.
    /// </summary>
    public void OnMouseDragCustom()
    {
        if (resultScreen.activeSelf || GameManager.canGoInside == false)
        {
            return;
        }

        if (inputType == InputType.SelectAndPut)
        {
            if (selectedObject != null)
            {
                // The two branches move the object the same way but set sorting differently. The
                // non-item branch handles names containing "_Juice" and their first child. The
                // item branch walks every active child of an assembled "Item".
                if (!isItemSelected)
                {
                    // mousePositionMoved1 is the raw pointer position, used only to detect
                    // movement against mousePositionPressed. mousePositionMoved adds offsetY so
                    // the object is drawn above the pointer. The z value scaleOffset becomes the
                    // camera distance that ScreenToWorldPoint uses.
                    mousePositionMoved1 =
                        new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved =
                        new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);

                    // Unity's Vector3 inequality is approximate, so any real pointer change counts
                    // as movement. Once set, moved stays true until OnMouseUpCustom clears it, so
                    // a single moving frame makes the release take the drop branch.
                    if (mousePositionMoved1 != mousePositionPressed)
                    {
                        moved = true;
                        shouldPlaySFX = true;

                        // The world point keeps the z that ScreenToWorldPoint derives from
                        // scaleOffset. The object's depth therefore follows the camera setup, not
                        // its previous position.
                        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                        selectedObject.transform.position =
                            new Vector3(pos.x, pos.y, pos.z);
                        // "_Juice" objects draw at 20 and their first child one step lower at 19.
                        // Any other object with a SpriteRenderer draws at 19. The juice case
                        // assumes child 0 exists and has a SpriteRenderer.
                        if (selectedObject.name.Contains("_Juice"))
                        {
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 20;
                            selectedObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 19;
                        }
                        else if (selectedObject.GetComponent<SpriteRenderer>() != null)
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
                    }
                }
                else
                {
                    mousePositionMoved1 =
                        new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved =
                        new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);

                    if (mousePositionMoved1 != mousePositionPressed)
                    {
                        moved = true;
                        shouldPlaySFX = true;

                        Vector3 pos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                        selectedObject.transform.position =
                            new Vector3(pos.x, pos.y, pos.z);
                        if (selectedObject.GetComponent<SpriteRenderer>() != null)
                        {
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
                            // Only objects named exactly "Item" or "Item(Clone)" get per-child
                            // ordering. Their active children are layered above the body, which
                            // sits at 19.
                            if (selectedObject.transform.name.Equals("Item") ||
                                selectedObject.transform.name.Equals("Item(Clone)"))
                            {
                                // sortingOrder is declared outside the loop, so a child whose name
                                // matches no case reuses the value of the previous active child,
                                // starting at 19. Example: active children "Boba" then an unlisted
                                // name both get 21. An unlisted first child gets 19.
                                int sortingOrder = 19;
                                for (int i = 0; i < selectedObject.transform.childCount; i++)
                                {
                                    if (selectedObject.transform.GetChild(i).gameObject.activeSelf)
                                    {
                                        // Values as listed: "FGs" is highest at 22, "Wcr" and
                                        // "Boba" use 21, and every other listed name uses 20.
                                        // Inactive children are skipped and keep their old order.
                                        switch (selectedObject.transform.GetChild(i).name)
                                        {
                                            case "Wcr":
                                                sortingOrder = 21;
                                                break;
                                            case "Lmch":
                                                sortingOrder = 20;
                                                break;
                                            case "Tlv":
                                                sortingOrder = 20;
                                                break;
                                            case "Cvl":
                                                sortingOrder = 20;
                                                break;
                                            case "Mpf":
                                                sortingOrder = 20;
                                                break;
                                            case "FGs":
                                                sortingOrder = 22;
                                                break;
                                            case "Bbr":
                                                sortingOrder = 20;
                                                break;
                                            case "Strrs":
                                                sortingOrder = 20;
                                                break;
                                            case "Boba":
                                                sortingOrder = 21;
                                                break;
                                        }

                                        // Every active child of an "Item" is assumed to carry a
                                        // SpriteRenderer.
                                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>()
                                            .sortingOrder =
                                            sortingOrder;
                                    }
                                }
                            }
                        }
                    }
                }

                // Customer order scaling is cleared every frame before the raycasts below. It is
                // re-applied only if the object is still over a customer, so leaving a customer
                // undoes the highlight without extra bookkeeping.
                ResetCustomerOrderScale();
                RaycastHit hit;
                // The ray starts at the object's own position and runs along +Z with no length
                // limit. The first collider behind the object decides the lid state. If nothing is
                // hit, the lid keeps whatever state the previous frame left.
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit))
                {
                    if (hit.collider.name.Equals("DustBin"))
                    {
                        dustbin.transform.Find("open").gameObject.SetActive(true);
                        dustbin.transform.Find("close").gameObject.SetActive(false);
                    }
                    else
                    {
                        dustbin.transform.Find("open").gameObject.SetActive(false);
                        dustbin.transform.Find("close").gameObject.SetActive(true);
                    }
                }

                // Names are matched with Contains, so clones of these six juice objects also
                // match. For juices, a glass is highlighted only when its first child's
                // ProductManager reports isjuicefilled as false.
                if (selectedObject.name.Contains("Blueberry_blackberry_juice") ||
                    selectedObject.name.Contains("Coconut_Vanila_Juice") ||
                    selectedObject.name.Contains("Strawberry_Raspberry_Juice") ||
                    selectedObject.name.Contains("Taro_Lavender_Juice") ||
                    selectedObject.name.Contains("Mango_PassionFruit_Juice") ||
                    selectedObject.name.Contains("Lime_Matcha_Juice"))
                {
                    RaycastHit hit2;
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2))
                    {
                        if (hit2.collider.gameObject.name.Contains("Glass_") &&
                            !hit2.collider.gameObject.name.Contains("GlassChunk"))
                        {
                            ProductManager lastPM = hit2.collider.gameObject.transform.GetChild(0)
                                .GetComponent<ProductManager>();
                            // The glass's first child must have a SpriteRenderer and a
                            // ProductManager. A glass whose child sprite is null, or that already
                            // holds juice, goes to the else branch.
                            if (hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                                null && hit2.collider.transform.GetChild(0).gameObject.GetComponent<ProductManager>()
                                    .isjuicefilled == false)
                            {
                                Sprite sprite = hit2.collider.gameObject.transform.GetChild(0)
                                    .GetComponent<SpriteRenderer>().sprite;


                                if (sprite != null)
                                {
                                    if (!sprite.name.Equals("StrawBerry") || !sprite.name.Contains("Banana") ||
                                        !sprite.name.Contains("Blackberry"))
                                    {
                                        // Every glass is reset to platesOrignalScale with z 1
                                        // before the hovered glass grows by 0.125 in x and y. Only
                                        // one glass looks enlarged at a time. Example: with
                                        // platesOrignalScale 1, the hovered glass becomes 1.125
                                        // while all others return to 1.
                                        for (int i = 0; i < glass.Length; i++)
                                        {
                                            glass[i].localScale =
                                                new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                        }

                                        hit2.collider.gameObject.transform.localScale = new Vector3(
                                            platesOrignalScale + 0.125f,
                                            platesOrignalScale + 0.125f,
                                            hit2.collider.gameObject.transform.localScale.z);
                                        // scaledPlatformPlate remembers which glass was last
                                        // enlarged so it can be shrunk back later.
                                        scaledPlatformPlate = hit2.collider.gameObject.transform;
                                    }
                                    else if (scaledPlatformPlate != null)
                                    {
                                        scaledPlatformPlate.localScale = new Vector3(platesOrignalScale,
                                            platesOrignalScale, scaledPlatformPlate.localScale.z);
                                        scaledPlatformPlate = null;
                                    }
                                }
                            }
                            else
                            {
                                // Hovering a glass that cannot take the juice resets every glass,
                                // so no stale highlight stays on a neighbour.
                                for (int i = 0; i < glass.Length; i++)
                                {
                                    glass[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                }
                            }
                        }
                    }
                }
                else if (selectedObject.name.Contains("Boba_") || selectedObject.name.Contains("Fruit_Garnish_") ||
                         selectedObject.name.Contains("WhippedCream_"))
                {
                    // Topping path: a glass qualifies only when its child named "Item" does not
                    // already list this object's IngredientDetails.ID in ingredientIDs. A topping
                    // the glass already has is never highlighted. The object must carry
                    // IngredientDetails, and the glass must have an "Item" child.
                    RaycastHit hit2;
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2))
                    {
                        if (hit2.collider.gameObject.name.Contains("Glass_") &&
                            !hit2.collider.gameObject.name.Contains("GlassChunk") && !hit2.collider.gameObject.transform
                                .Find("Item").GetComponent<ProductManager>().ingredientIDs
                                .Contains(selectedObject.GetComponent<IngredientDetails>().ID)
                           )
                        {
                            ProductManager lastPM = hit2.collider.gameObject.transform.GetChild(0)
                                .GetComponent<ProductManager>();
                            // Unlike the juice path, isjuicefilled is not checked here. Any glass
                            // with a child sprite that lacks this ingredient can be highlighted.
                            if (hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                                null)
                            {
                                Sprite sprite = hit2.collider.gameObject.transform.GetChild(0)
                                    .GetComponent<SpriteRenderer>().sprite;


                                if (sprite != null)
                                {
                                    if (!sprite.name.Equals("StrawBerry") || !sprite.name.Contains("Banana") ||
                                        !sprite.name.Contains("Blackberry"))
                                    {
                                        for (int i = 0; i < glass.Length; i++)
                                        {
                                            glass[i].localScale =
                                                new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                        }

                                        hit2.collider.gameObject.transform.localScale = new Vector3(
                                            platesOrignalScale + 0.125f,
                                            platesOrignalScale + 0.125f,
                                            hit2.collider.gameObject.transform.localScale.z);
                                        scaledPlatformPlate = hit2.collider.gameObject.transform;
                                    }
                                    else if (scaledPlatformPlate != null)
                                    {
                                        scaledPlatformPlate.localScale = new Vector3(platesOrignalScale,
                                            platesOrignalScale, scaledPlatformPlate.localScale.z);
                                        scaledPlatformPlate = null;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = 0; i < glass.Length; i++)
                                {
                                    glass[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                }
                            }
                        }
                    }
                }

                RaycastHit hit3;
                // A third forward ray handles customer feedback separately from the glass rays, so
                // one frame can update the dustbin, a glass and a customer together.
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit3))
                {
                    if (hit3.collider.gameObject.name.Contains("Customer"))
                    {
                        //Unscale customers
                        ResetCustomerOrderScale();

                        //Scale customers
                        for (int i = 0; i < scaleCustomers.Length; i++)
                        {
                            // All customers are restored to their stored original scale before at
                            // most one is enlarged. This keeps highlights from stacking as the
                            // pointer moves between customers.
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX,
                                scaleCustomers[i].originalScaleY, 1);
                        }

                        // CheckProductDelivery's result is kept in scaledObj across frames. Its
                        // isScaleCustomer flag decides whether the hovered customer grows. Its
                        // objTransform and originalScale are used later to undo scaling once the
                        // pointer leaves.
                        scaledObj = CheckProductDelivery(hit3.collider.transform, selectedObject.transform);
                        if (scaledObj != null && scaledObj.isScaleCustomer)
                        {
                            // The customer is chosen by its exact collider name, and CustomerN
                            // scales scaleCustomers[N-1]. Customers 1 to 3 grow by 0.005 and
                            // customers 4 to 9 by 0.015. Example: originalScaleX 0.3 becomes 0.305
                            // for Customer2 and 0.315 for Customer7. scaleCustomers needs at least
                            // as many entries as the highest customer number hit.
                            if (hit3.collider.gameObject.name.Equals("Customer1"))
                            {
                                scaleCustomers[0].customerobj.localScale = new Vector3(
                                    scaleCustomers[0].originalScaleX + 0.005f,
                                    scaleCustomers[0].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[0].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer2"))
                            {
                                scaleCustomers[1].customerobj.localScale = new Vector3(
                                    scaleCustomers[1].originalScaleX + 0.005f,
                                    scaleCustomers[1].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[1].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer3"))
                            {
                                scaleCustomers[2].customerobj.localScale = new Vector3(
                                    scaleCustomers[2].originalScaleX + 0.005f,
                                    scaleCustomers[2].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[2].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer4"))
                            {
                                scaleCustomers[3].customerobj.localScale = new Vector3(
                                    scaleCustomers[3].originalScaleX + 0.015f,
                                    scaleCustomers[3].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer5"))
                            {
                                scaleCustomers[4].customerobj.localScale = new Vector3(
                                    scaleCustomers[4].originalScaleX + 0.015f,
                                    scaleCustomers[4].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer6"))
                            {
                                scaleCustomers[5].customerobj.localScale = new Vector3(
                                    scaleCustomers[5].originalScaleX + 0.015f,
                                    scaleCustomers[5].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer7"))
                            {
                                scaleCustomers[6].customerobj.localScale = new Vector3(
                                    scaleCustomers[6].originalScaleX + 0.015f,
                                    scaleCustomers[6].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[6].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer8"))
                            {
                                scaleCustomers[7].customerobj.localScale = new Vector3(
                                    scaleCustomers[7].originalScaleX + 0.015f,
                                    scaleCustomers[7].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[7].customerobj;
                            }

                            else if (hit3.collider.gameObject.name.Equals("Customer9"))
                            {
                                scaleCustomers[8].customerobj.localScale = new Vector3(
                                    scaleCustomers[8].originalScaleX + 0.015f,
                                    scaleCustomers[8].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[8].customerobj;
                            }
                        }
                    }
                    else
                    {
                        //Unscale Platter
                        if (scaledObj != null)
                        {
                            // When the ray hits something other than a customer, a remembered
                            // scaledObj is put back to originalScale with its own z kept, and
                            // customer scales are cleared. Setting scaledObj to null means this
                            // runs once per departure. If objTransform is null, scaledObj is kept.
                            if (scaledObj.objTransform != null)
                            {
                                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale,
                                    scaledObj.originalScale,
                                    scaledObj.objTransform.transform.localScale.z);

                                //Unscale customers
                                ResetCustomerOrderScale();
                                if (customerScaledObj != null)
                                {
                                    for (int i = 0; i < scaleCustomers.Length; i++)
                                    {
                                        scaleCustomers[i].customerobj.localScale = new Vector3(
                                            scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                        customerScaledObj = null;
                                    }
                                }

                                scaledObj = null;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Releases the pointer. The dustbin lid is closed on every release. A held Boba steamer is
    /// ended and Global.isTapped is cleared. In SelectAndPut mode the drop or tap is resolved.
    /// Finally, shared flags, glass scales and the refill button state are reset in both modes.
    /// </summary>
    public void OnMouseUpCustom()
    {
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);

        // A release while holding the Boba steamer stops it only when
        // Global.isAutoCookerEnabledForBubbleTea is false. If the tutorial is on the WhileHolding
        // step, it switches back to TapAndHoldOnBoba. istapOnBobaSteamer is cleared either way.
        if (istapOnBobaSteamer)
        {
            if (!Global.isAutoCookerEnabledForBubbleTea)
            {
                if (OnBoarding.instance.onBoardingPlaying)
                {
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WhileHolding)
                    {
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WhileHolding);
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapAndHoldOnBoba);
                    }
                }

                StopAndresetSteamer();
            }

            istapOnBobaSteamer = false;
        }

        Global.isTapped = false;

        if (inputType == InputType.SelectAndPut)
        {
            // moved, set in OnMouseDragCustom, splits the release. A drag resolves at the object's
            // position; a press without movement is treated as a tap at the pointer.
            if (moved)
            {
                // The ray starts at z -5 and is capped at 5 units along +Z. It only finds
                // colliders between z -5 and 0, ignoring anything deeper in the scene. The result
                // goes into the hit1 field.
                var position =
                    new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
                if (Physics.Raycast(position, Vector3.forward, out hit1, 5f))
                {
                    // Dropping anywhere except on the refill popup closes an open popup through
                    // DisableRefillPopupNotPurchased.
                    if (!hit1.collider.gameObject.name.Equals("Refill_Popup")
                        && InGameState.instance.refillPopup.activeSelf)
                    {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    // The popup opens only when the press began on the refill button
                    // (isRefillButtonPressed) and the release lands on it. The gem cost shown is
                    // refillBubbleTeaFortuneCookies indexed by the upgrade level of
                    // productUpgrade[5] for Global.cityID. Example: upgrade level 2 shows the
                    // third entry.
                    if (isRefillButtonPressed &&
                        hit1.collider.gameObject.name.Equals("FortuneCookiesRefillButton"))
                    {
                        InGameState.instance.refillPopup.SetActive(true);
                        InGameState.instance.refillPopup.transform.localPosition =
                            InGameState.instance.refillPopupPos.localPosition;
                        InGameState.instance.refillButtonGemCostText.text = UpgradeManager
                            .refillBubbleTeaFortuneCookies[
                                UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel]
                            .ToString();
                        refillSpecialItem.SetActive(false);
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                    }

                    // Glass drop. Contains("Glass") alone would also match "GlassChunk", so that
                    // name is excluded explicitly.
                    if (hit1.collider.gameObject.name.Contains("Glass") &&
                        !hit1.collider.gameObject.name.Contains("GlassChunk"))
                    {
                        // Outside the tutorial, any glass drop is considered. During the tutorial,
                        // only the steps PlaceLimematchaOnGlass, WhiledragingBoba and
                        // PlaceWhippedCream allow it. Any other step sets shouldMove, so the
                        // object travels back.
                        if ((!OnBoarding.instance.onBoardingPlaying) ||
                            (OnBoarding.instance.onBoardingPlaying &&
                             (OnBoarding.instance.currentBoardingID ==
                              InGameBoardingIDs.PlaceLimematchaOnGlass)
                             || (OnBoarding.instance.onBoardingPlaying &&
                                 OnBoarding.instance.currentBoardingID ==
                                 InGameBoardingIDs.WhiledragingBoba) ||
                             (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID ==
                              InGameBoardingIDs.PlaceWhippedCream)))
                        {
                            if (selectedObject != null)
                            {
                                // An assembled "Item" cannot be dropped on a glass and is sent
                                // back. So is anything dropped while isItemSelected is true, or
                                // onto a glass whose PlateDetails.isEmpty is true.
                                if (!selectedObject.name.Contains("Item"))
                                {
                                    ProductManager lastPM = hit1.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<ProductManager>();
                                    if (!isItemSelected && !hit1.collider.gameObject.GetComponent<PlateDetails>().isEmpty)
                                    {
                                        int id = selectedObject.GetComponent<IngredientDetails>().ID;
                                        // IngredientDetails.ID chooses the rule. IDs 77, 78, 79,
                                        // 80, 82 and 83 are accepted only when the glass's
                                        // isjuicefilled is false. IDs 76, 81 and 84 are accepted
                                        // only when ingredientIDs does not yet contain the ID. Any
                                        // other ID is sent back.
                                        if (id == 82 || id == 83 || id == 79 || id == 77 || id == 78 || id == 80)
                                        {
                                            if (lastPM.isjuicefilled == false)
                                            {
                                                // An accepted drop clears shouldMove before
                                                // PutSelectedToTarget, so the tail of this method
                                                // calls EnablePlateParticle instead of TraverseBack.
                                                shouldMove = false;
                                                PutSelectedToTarget(hit1.collider.transform);
                                                // Each tutorial transition fires only when the
                                                // tutorial is currently on its matching step, so
                                                // ordinary play never changes onboarding state.
                                                if (OnBoarding.instance.onBoardingPlaying&&OnBoarding.instance.currentBoardingID==InGameBoardingIDs.PlaceLimematchaOnGlass)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceLimematchaOnGlass);
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.CustomerWantsSomeBoba);
                                                }
                                            }
                                            else
                                            {
                                                shouldMove = true;
                                            }
                                        }
                                        else if (id == 84 || id == 81 || id == 76)
                                        {
                                            if (selectedObject.GetComponent<IngredientDetails>() != null &&
                                                !lastPM.ingredientIDs.Contains(selectedObject
                                                    .GetComponent<IngredientDetails>().ID))
                                            {
                                                shouldMove = false;
                                                PutSelectedToTarget(hit1.collider.transform);
                                                if (OnBoarding.instance.onBoardingPlaying&&OnBoarding.instance.currentBoardingID==InGameBoardingIDs.WhiledragingBoba)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WhiledragingBoba);
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWhippedcream);
                                                }
                                                
                                                if (OnBoarding.instance.onBoardingPlaying&&OnBoarding.instance.currentBoardingID==InGameBoardingIDs.PlaceWhippedCream)
                                                {
                                                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWhippedCream);
                                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ServerLimeTeaToCustomer);
                                                }
                                            }
                                            else
                                                shouldMove = true;
                                        }
                                        else
                                        {
                                            shouldMove = true;
                                        }
                                    }
                                    else if (selectedObject != null)
                                    {
                                        shouldMove = true;
                                    }
                                }
                                else
                                {
                                    shouldMove = true;
                                }
                            }
                        }
                        else 
                            shouldMove = true;
                    }
                    else if (hit1.collider.gameObject.name.Contains("Customer"))
                    {
                        // Customer drop. The collider must carry MoveCustomer. Delivery is tried
                        // only while that customer is neither arriving nor leaving and
                        // canMatchWithCustomers is true.
                        Transform tempCustomerTransform = hit1.collider.transform;
                        MoveCustomer tempCustomerScript = tempCustomerTransform.GetComponent<MoveCustomer>();
                        if ((tempCustomerScript.isComing == false && tempCustomerScript.isGoing == false) &&
                            canMatchWithCustomers)
                        {
                            // Only objects whose names equal none of these exact ingredient names
                            // are checked. The check itself passes itemSelected's transform, not
                            // selectedObject's, to CheckProduct.
                            if ((selectedObject.name.Equals("Fruit_Garnish_") == false &&
                                selectedObject.name.Contains("WhippedCream_") == false) &&
                                selectedObject.name.Equals("Boba_") == false &&
                                (selectedObject.name.Equals("Blueberry_blackberry_juice") == false &&
                                 selectedObject.name.Equals("Coconut_Vanila_Juice") == false &&
                                 selectedObject.name.Equals("Strawberry_Raspberry_Juice") == false &&
                                 selectedObject.name.Equals("Taro_Lavender_Juice") == false &&
                                 selectedObject.name.Equals("Lime_Matcha_Juice") == false &&
                                 selectedObject.name.Equals("Mango_PassionFruit_Juice") == false))
                            {
                                CheckProduct(tempCustomerTransform, itemSelected.transform);
                            }
                        }

                        // canMatchWithCustomers is cleared after every customer drop. matched,
                        // read after CheckProduct, decides the outcome. False returns the object
                        // through resetSelected; true calls EnableItem and clears order scaling.
                        // matched is then reset.
                        canMatchWithCustomers = false;
                        if (matched == false)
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
                        // The dustbin discards only when no tutorial is playing. During the
                        // tutorial this branch does nothing, and shouldMove is left as it was.
                        if (OnBoarding.instance.onBoardingPlaying == false)
                        {
                            HandleDustBin();
                        }
                    }
                    else
                    {
                        // Any other collider sends the selection back through resetSelected. If
                        // the capped ray hits nothing, none of these branches run and the object
                        // is not reset here.
                        if (selectedObject != null)
                        {
                            checkWithPlate = false;
                            resetSelected();
                        }
                    }
                }
            }
            else
            {
                // Tap path: EnableItem runs first. The ray is then cast from the camera through
                // the pointer with no distance limit, and the same refill popup rules as a drop
                // are applied.
                EnableItem();

                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    if (!hit.collider.gameObject.name.Equals("Refill_Popup")
                        && InGameState.instance.refillPopup.activeSelf)
                    {
                        InGameState.instance.DisableRefillPopupNotPurchased();
                    }

                    if (isRefillButtonPressed &&
                        hit.collider.gameObject.name.Equals("FortuneCookiesRefillButton"))
                    {
                        InGameState.instance.refillPopup.SetActive(true);
                        InGameState.instance.refillPopup.transform.localPosition =
                            InGameState.instance.refillPopupPos.localPosition;
                        InGameState.instance.refillButtonGemCostText.text = UpgradeManager
                            .refillBubbleTeaFortuneCookies[
                                UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel]
                            .ToString();
                        refillSpecialItem.SetActive(false);
                        SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                    }
                }

                // A tap always ends the selection, whatever the ray hit.
                if (selectedObject != null)
                {
                    checkWithPlate = false;
                    resetSelected();
                }
            }
        }


        // These resets run in every input mode, so the next gesture starts with no movement, no
        // match and no pending refill press.
        moved = false;
        matched = false;

        isRefillButtonPressed = false;

        // When Global.BubbleTeaFortuneCookiesCount is zero or below, the refill button is shown.
        // InGameState.ComputeSize runs only on the release that makes the button visible. The
        // first SpecialItem2 shadow is hidden on every such release.
        if (Global.BubbleTeaFortuneCookiesCount <= 0)
        {
            if (refillSpecialItem.activeSelf == false)
            {
                refillSpecialItem.SetActive(true);
                InGameState.instance.ComputeSize();
            }

            SpecialItem2.instance.shadowObj[0].SetActive(false);
        }

        // Glasses are returned to platesOrignalScale here with their own z kept. Drag-time resets
        // instead force z to 1.
        for (int i = 0; i < glass.Length; i++)
        {
            glass[i].transform.localScale =
                new Vector3(platesOrignalScale, platesOrignalScale, glass[i].transform.localScale.z);
        }

        // The one-hour achievement is checked on every release, regardless of what was dropped.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);
        // shouldMove is consumed here. When true, it is cleared and TraverseBack starts as a
        // coroutine. When false, EnablePlateParticle runs immediately.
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
