/*
 * Drives the drag and release half of touch input for the waffle kitchen, and does so only in
 * SelectAndPut mode. OnMouseDragCustom keeps the selected object under the pointer, raises its
 * sorting orders, and casts rays forward from it to show hover feedback: it opens the dustbin lid,
 * raises storage lids, enlarges plates and enlarges the customer being served. OnMouseUpCustom
 * casts from the item's position to find the drop target. It then places the item with
 * PutSelectedToTarget, hands it to CheckProduct, or sets shouldMove so that TraverseBack carries
 * it back. The two methods share the flags moved, matched, isItemSelected and
 * isRefillButtonPressed and the hover references scaledObj, customerScaledObj and
 * scaledPlatformPlate. Dragging sets moved only after the pointer leaves mousePositionPressed, and
 * the release reads that flag to tell a drop from a tap before clearing it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Purchasing;

public partial class WaffleKitchenManager : MonoBehaviour
{
    #region InputEvents

    /// <summary>
    /// Each call follows the pointer and refreshes the hover feedback, which the release handler
    /// later undoes or acts on.
    /// </summary>
    public void OnMouseDragCustom()
    {
        // Nothing moves while the result screen is up or while GameManager.canGoInside is false.
        if (resultScreen.activeSelf)
            return;
        if (!GameManager.canGoInside)
            return;

        if (inputType == InputType.SelectAndPut)
        {
            // Without a selection there is nothing to move and no origin for the rays below.
            if (selectedObject == null)
                return;
            // The two branches move the object the same way and differ only in sorting. A plain
            // ingredient goes to order 19, while a selected item (isItemSelected) goes to 18 and
            // has its layers restacked above that.
            if (!isItemSelected)
            {

                // mousePositionMoved1 is the raw pointer and is used only to detect motion.
                // mousePositionMoved adds offsetY so the object sits above the finger. The z value
                // scaleOffset is the distance from the camera that ScreenToWorldPoint uses.
                // Example: the pointer at (300, 500) with offsetY 50 places the object at the
                // world point for (300, 550).
                mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset); mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                // This is an exact Vector3 comparison, so a single pixel away from the press point
                // sets moved, and the release handler then treats the gesture as a drop instead of
                // a tap.
                if (mousePositionMoved1 != mousePositionPressed)
                {
                    moved = true;
                    shouldPlaySFX = true;
                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionMoved);

                    // The implicit bool test on the component means only objects with a
                    // SpriteRenderer are reordered.
                    if (selectedObject.GetComponent<SpriteRenderer>())
                    {
                        selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
                    }
                }
            }
            else
            {
                mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset); mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                if (mousePositionMoved1 != mousePositionPressed)
                {
                    moved = true;
                    shouldPlaySFX = true;
                    selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionMoved);

                    if (selectedObject.GetComponent<SpriteRenderer>())
                    {
                        // The parent goes to 18 and its children to 19 and above, so the whole
                        // stack draws over the plain dragged order of 19 used in the other branch.
                        selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;

                        // The name test accepts both the scene instance and an instantiated clone.
                        if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
                        {
                            int sortingOrder = 19;
                            for (int i = 0; i < selectedObject.transform.childCount; i++)
                            {
                                if (selectedObject.transform.GetChild(i).gameObject.activeSelf)
                                {
                                    // Layers from bottom to top: W 19, the toppings Chs, Bs, Ms
                                    // and Ss 20, I 21, a child's first child 22, B 23, Str 24, Bb
                                    // 25.
                                    switch (selectedObject.transform.GetChild(i).name)
                                    {
                                        case "W":
                                            sortingOrder = 19;
                                            break;

                                        case "Chs":
                                            sortingOrder = 20;
                                            break;
                                        case "Bs":
                                            sortingOrder = 20;
                                            break;
                                        case "Ms":
                                            sortingOrder = 20;
                                            break;
                                        case "Ss":
                                            sortingOrder = 20;
                                            break;
                                        case "I":
                                            sortingOrder = 21;
                                            break;

                                        case "B":
                                            sortingOrder = 23;
                                            break;
                                        case "Str":
                                            sortingOrder = 24;
                                            break;
                                        case "Bb":
                                            sortingOrder = 25;
                                            break;
                                    }
                                    // Every active child must carry a SpriteRenderer, and so must
                                    // its first child when it has one.
                                    selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
                                    if (selectedObject.transform.GetChild(i).childCount > 0)
                                    {
                                        selectedObject.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 22;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Clears any enlarged order display before the hover checks below decide what to
            // enlarge again.
            ResetCustomerOrderScale();
            RaycastHit hit;
            // The first collider behind the item along +z decides the dustbin lid. If the ray hits
            // nothing, the lid keeps whatever state it had.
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

            // Storage hover applies only to slab items and is skipped while onboarding plays.
            if (selectedObject.name.Contains("Slab") && !OnBoarding.instance.onBoardingPlaying)
            {
                RaycastHit hit1;
                int id = 0;

                // The length of the direction does not limit the cast. Without a maxDistance
                // argument the ray runs unbounded, so the multiplier only sets the direction.
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward * 7, out hit1))
                {
                    // A storage slot counts only while its child 0 is inactive, so a filled slot
                    // gives no lid feedback and falls to the else branch below.
                    if (hit1.collider.gameObject.name.Contains("Storage") && !hit1.collider.gameObject.transform.GetChild(0).gameObject.activeSelf)
                    {
                        Transform t = hit1.collider.transform;
                        id = hit1.collider.gameObject.GetComponent<StorageDetails>().ID;

                        // Every other raised lid (y above storageContainerTopYPos) drops back over
                        // 0.05s and returns to order 13, so only the hovered slot shows an open
                        // lid.
                        for (int i = 0; i < storageContainerTop.Length; i++)
                        {
                            if (storageContainerTop[i].transform.position.y > storageContainerTopYPos && storageContainerTop[i].activeSelf && i != id)
                            {
                                storageContainerTop[i].transform.DOLocalMoveY(storageContainerTopYPos, 0.05f);
                                storageContainerTop[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
                            }
                        }

                        List<int> ids = selectedObject.GetComponent<ProductManager>().ingredientIDs;

                        // The lid opens and the slab shrinks to 0.7 only when the slab holds one
                        // of IDs 62, 63, 65 or 58. These are the same IDs the release handler
                        // requires before it stores a slab, and the slot's BoxCollider must also
                        // be enabled.
                        if (ids.Contains(62) || ids.Contains(63) || ids.Contains(65) || ids.Contains(58))
                        {
                            if (hit1.collider.gameObject.GetComponent<BoxCollider>().enabled)
                            {
                                storageContainerTop[id].transform.DOLocalMoveY(storageContainerTopYTargetPos, 0.4f);
                                selectedObject.transform.DOScaleX(0.7f, 0.3f);
                                selectedObject.transform.DOScaleY(0.7f, 0.3f);
                                // Order 25 draws the raised lid at the top of the range used for
                                // the dragged item's layers.
                                storageContainerTop[id].GetComponent<SpriteRenderer>().sortingOrder = 25;
                            }
                        }
                    }
                    else
                    {
                        // Off an empty slot, each raised lid drops over 0.2s. The slab scale
                        // returns to 1 only inside this loop, so it is restored only while some
                        // lid is still raised.
                        for (int i = 0; i < storageContainerTop.Length; i++)
                        {
                            if (storageContainerTop[i].transform.position.y > storageContainerTopYPos && storageContainerTop[i].activeSelf)
                            {
                                storageContainerTop[i].transform.DOLocalMoveY(storageContainerTopYPos, 0.2f);
                                selectedObject.transform.DOScaleX(1, 0.1f);
                                selectedObject.transform.DOScaleY(1, 0.1f);
                                storageContainerTop[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
                            }
                        }
                    }
                }
            }
            // Plate highlighting applies to fruit pieces and slabs. Their names are matched with a
            // trailing underscore for fruit and without one for Slab.
            if (selectedObject.name.Contains("StrawBerry_") || selectedObject.name.Contains("Banana_") || selectedObject.name.Contains("Blackberry_") || selectedObject.name.Contains("Slab"))
            {
                RaycastHit hit1;
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit1))
                {
                    // Names containing Plate but not PlateChunk are serving plates, and child 0 of
                    // each holds the ProductManager listing what is already on it.
                    if (hit1.collider.gameObject.name.Contains("Plate") && !hit1.collider.gameObject.name.Contains("PlateChunk"))
                    {
                        Transform t = hit1.collider.transform;
                        ProductManager productManager = t.gameObject.transform.GetChild(0).GetComponent<ProductManager>();
                        // A plate highlights only if it still lacks the dragged fruit's ID
                        // (StrawBerry 60, Banana 59, Blackberry 61), or, for a slab, if the
                        // plate's W child is inactive.
                        if ((selectedObject.name.Contains("StrawBerry_") && !productManager.ingredientIDs.Contains(60)) || (selectedObject.name.Contains("Banana_") && !productManager.ingredientIDs.Contains(59)) || (selectedObject.name.Contains("Blackberry_") && !productManager.ingredientIDs.Contains(61) || (selectedObject.name.Contains("Slab") && !productManager.gameObject.transform.Find("W").gameObject.activeSelf)))
                        {
                            if (t.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null)
                            {
                                Sprite childSprite = t.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite;


                                if (childSprite != null)
                                {
                                    if (!childSprite.name.Equals("StrawBerry") || !childSprite.name.Contains("Banana") || !childSprite.name.Contains("Blackberry"))
                                    {

                                        // Every transform in slab goes back to platesOrignalScale
                                        // first, so at most one plate stays enlarged. Example:
                                        // with an original scale of 1, the hit plate grows to
                                        // 1.125 on x and y and keeps its z.
                                        for (int i = 0; i < slab.Length; i++)
                                        {
                                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                        }
                                        hit1.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit1.collider.gameObject.transform.localScale.z);
                                        scaledPlatformPlate = hit1.collider.gameObject.transform;
                                    }
                                    else
                                    {
                                        // Undoes only the remembered plate and then forgets it, so
                                        // the undo is not applied twice.
                                        if (scaledPlatformPlate != null)
                                        {
                                            scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                            scaledPlatformPlate = null;
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // A plate whose child has no sprite gets no highlight, and all
                                // slab transforms are reset.
                                for (int i = 0; i < slab.Length; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The ray hit something other than a serving plate, so no plate stays
                        // enlarged.
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                    }
                }
            }
            RaycastHit hit2;
            // This third ray drives customer feedback. If it hits nothing, any enlarged customer
            // and scaledObj stay as they are until a later call or the release.
            if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2))
            {
                if (hit2.collider.gameObject.name.Contains("Customer"))
                {
                    // All customers return to their stored original scale before one is enlarged,
                    // so only the hovered customer can appear larger.
                    ResetCustomerOrderScale();
                    for (int i = 0; i < scaleCustomers.Length; i++)
                    {
                        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                    }
                    // The result of CheckProductDelivery is kept in scaledObj. Its isScaleCustomer
                    // flag gates the enlargement, and its objTransform and originalScale are used
                    // later to undo it.
                    scaledObj = CheckProductDelivery(hit2.collider.gameObject.transform, selectedObject.transform);
                    if (scaledObj != null && scaledObj.isScaleCustomer)
                    {
                        // Names Customer1 to Customer9 map to scaleCustomers indices 0 to 8.
                        // Customers 1 to 3 grow by 0.005 and customers 4 to 9 by 0.015. Example:
                        // an original scale of 0.3 becomes 0.305 or 0.315.
                        if (hit2.collider.gameObject.name.Equals("Customer1"))
                        {
                            scaleCustomers[0].customerobj.localScale = new Vector3(scaleCustomers[0].originalScaleX + 0.005f, scaleCustomers[0].originalScaleY + 0.005f, 1);
                            customerScaledObj = scaleCustomers[0].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer2"))
                        {
                            scaleCustomers[1].customerobj.localScale = new Vector3(scaleCustomers[1].originalScaleX + 0.005f, scaleCustomers[1].originalScaleY + 0.005f, 1);
                            customerScaledObj = scaleCustomers[1].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer3"))
                        {
                            scaleCustomers[2].customerobj.localScale = new Vector3(scaleCustomers[2].originalScaleX + 0.005f, scaleCustomers[2].originalScaleY + 0.005f, 1);
                            customerScaledObj = scaleCustomers[2].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer4"))
                        {
                            scaleCustomers[3].customerobj.localScale = new Vector3(scaleCustomers[3].originalScaleX + 0.015f, scaleCustomers[3].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[3].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer5"))
                        {
                            scaleCustomers[4].customerobj.localScale = new Vector3(scaleCustomers[4].originalScaleX + 0.015f, scaleCustomers[4].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[3].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer6"))
                        {
                            scaleCustomers[5].customerobj.localScale = new Vector3(scaleCustomers[5].originalScaleX + 0.015f, scaleCustomers[5].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[3].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer7"))
                        {
                            scaleCustomers[6].customerobj.localScale = new Vector3(scaleCustomers[6].originalScaleX + 0.015f, scaleCustomers[6].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[6].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer8"))
                        {
                            scaleCustomers[7].customerobj.localScale = new Vector3(scaleCustomers[7].originalScaleX + 0.015f, scaleCustomers[7].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[7].customerobj;
                        }
                        else if (hit2.collider.gameObject.name.Equals("Customer9"))
                        {
                            scaleCustomers[8].customerobj.localScale = new Vector3(scaleCustomers[8].originalScaleX + 0.015f, scaleCustomers[8].originalScaleY + 0.015f, 1);
                            customerScaledObj = scaleCustomers[8].customerobj;
                        }
                    }
                }
                else if (scaledObj != null && scaledObj.objTransform != null)
                {
                    // Moving off a customer restores the object held in scaledObj to its original
                    // x and y and keeps its z, resets every customer, then clears scaledObj so the
                    // undo happens once.
                    scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    ResetCustomerOrderScale();

                    if (customerScaledObj != null)
                    {
                        for (int i = 0; i < scaleCustomers.Length; i++)
                        {
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);

                            customerScaledObj = null;
                        }
                    }
                    scaledObj = null;
                }
            }
        }
    }

    /// <summary>
    /// Runs on every pointer release. The dustbin is always shut and Global.isTapped always
    /// cleared, even outside SelectAndPut mode. Drop handling runs only when the drag actually
    /// moved the item; a plain tap checks the refill button and puts back what it picked.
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
                // The ray starts at z = -5 and is capped at 5 units, so it finds only colliders
                // between z -5 and 0 under the item. Example: an item at (1.2, -0.5, 3) casts from
                // (1.2, -0.5, -5) to (1.2, -0.5, 0).
                Vector3 heading = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5);

                if (Physics.Raycast(heading, Vector3.forward, out hit1, 5.0f))
                {
                    // A drop anywhere except on the popup closes an open refill popup through
                    // DisableRefillPopupNotPurchased.
                    if (!hit1.collider.gameObject.name.Equals("Refill_Popup"))
                    {
                        if (InGameState.instance.refillPopup.activeSelf)
                        {
                            InGameState.instance.DisableRefillPopupNotPurchased();
                        }
                    }
                    // The popup opens only if the press began on the refill button
                    // (isRefillButtonPressed) and the release lands on CupCakeRefillButton. Its
                    // gem cost is read from refillCostCupcake at the upgrade level of
                    // productUpgrade[3] for the current city.
                    if (isRefillButtonPressed)
                    {
                        if (hit1.collider.gameObject.name.Equals("CupCakeRefillButton"))
                        {
                            InGameState.instance.refillPopup.SetActive(true);
                            InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                            InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();

                            refillSpecialItem.SetActive(false);
                            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                        }
                    }
                    // Drop targets are tried in a fixed order: serving plate, slab, customer,
                    // storage, dustbin, and anything else.
                    if (hit1.collider.gameObject.name.Contains("Plate") && !hit1.collider.gameObject.name.Contains("PlateChunk"))
                    {
                        if (selectedObject != null)
                        {
                            // An item whose name contains Waffle is never put on a plate and
                            // always goes back.
                            if (!selectedObject.name.Contains("Waffle"))
                            {
                                ProductManager productManager = hit1.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>();

                                // A slab dropped on a plate that holds neither base ID 57 nor 64
                                // has isItemSelected cleared, so the placement check below can
                                // accept it.
                                if (selectedObject.name.Contains("Slab") && !productManager.ingredientIDs.Contains(57) && !productManager.ingredientIDs.Contains(64))
                                {
                                    isItemSelected = false;
                                }
                                // Placement needs isItemSelected to be false and the plate's
                                // PlateDetails.isEmpty to be false. Any other case sends the item
                                // back.
                                if (!isItemSelected && !hit1.collider.gameObject.GetComponent<PlateDetails>().isEmpty)
                                {
                                    // An ingredient is placed only if its ID is not already on the
                                    // plate. A duplicate that also carries a ProductManager is
                                    // still placed, and any other duplicate goes back. Example:
                                    // strawberry 60 on a plate already holding 60 sets shouldMove.
                                    if (selectedObject.GetComponent<IngredientDetails>() != null && !productManager.ingredientIDs.Contains(selectedObject.GetComponent<IngredientDetails>().ID))
                                    {
                                        PutSelectedToTarget(hit1.collider.transform);
                                    }
                                    else if (selectedObject.GetComponent<ProductManager>())
                                    {
                                        PutSelectedToTarget(hit1.collider.transform);
                                    }
                                    else
                                    {
                                        shouldMove = true;
                                    }

                                    // These onboarding steps advance whenever this branch is
                                    // reached, whether the item was placed or sent back.
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate && OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ServeWaffleToCustomer);
                                    }
                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate_level15 && OnBoarding.instance.onBoardingPlaying)
                                    {
                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate_level15);
                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ServeWaffleToCustomer_level15);
                                    }


                                }
                                else
                                {
                                    if (selectedObject != null)
                                    {
                                        shouldMove = true;
                                    }
                                }
                            }
                            else
                            {
                                shouldMove = true;
                            }
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("Slab"))
                    {
                        if (selectedObject != null)
                        {
                            // Fruit pieces never go onto the slab and are sent back.
                            if (!selectedObject.name.Contains("StrawBerry_") && !selectedObject.name.Contains("Banana_") && !selectedObject.name.Contains("Blackberry_"))
                            {

                                if (!isItemSelected)
                                {
                                    // shouldMoveOrigin collects the decision to send the item back
                                    // and is turned into shouldMove below.
                                    bool shouldMoveOrigin = false;
                                    int idBounds = selectedObject.GetComponent<IngredientDetails>().ID;
                                    // A base (ID 57 or 64) is placed only if the WaffleSlab child
                                    // with the same ID is inactive, meaning that slot is free.
                                    // Example: dragging 57 with children [57 active, 64 inactive]
                                    // places nothing and sends it back. With 57 inactive it is
                                    // placed and the loop breaks with shouldMoveOrigin false.
                                    if (idBounds == 57 || idBounds == 64)
                                    {
                                        for (int i = 0; i < WaffleSlab.transform.childCount; i++)
                                        {
                                            // Every WaffleSlab child must carry IngredientDetails,
                                            // because each one is read during the scan.
                                            if (idBounds == WaffleSlab.transform.GetChild(i).gameObject.GetComponent<IngredientDetails>().ID)
                                            {
                                                if (WaffleSlab.transform.GetChild(i).gameObject.activeSelf == false)
                                                {
                                                    PutSelectedToTarget(hit1.collider.transform);
                                                    shouldMove = false;
                                                    shouldMoveOrigin = false;
                                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnTable && OnBoarding.instance.onBoardingPlaying)
                                                    {
                                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnTable);
                                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrup);
                                                    }
                                                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleToTable_Level15 && OnBoarding.instance.onBoardingPlaying)
                                                    {
                                                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleToTable_Level15);
                                                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragStrawberySyrupOnTable_Level15);
                                                    }

                                                    break;
                                                }
                                            }
                                            shouldMoveOrigin = true;
                                        }
                                    }
                                    else
                                    {
                                        // Any other ingredient goes back if one of IDs 58, 63, 65
                                        // or 62 is already active on the slab. These are the IDs
                                        // that mark a slab as finished for storage.
                                        for (int i = 0; i < WaffleSlab.transform.childCount; i++)
                                        {
                                            int tempChildID = WaffleSlab.transform.GetChild(i).gameObject.GetComponent<IngredientDetails>().ID;
                                            if ((tempChildID == 58 || tempChildID == 63 || tempChildID == 65 || tempChildID == 62))
                                            {
                                                if (WaffleSlab.transform.GetChild(i).gameObject.activeSelf)
                                                {
                                                    shouldMoveOrigin = true;
                                                    break;
                                                }
                                            }
                                        }
                                        if (!shouldMoveOrigin)
                                        {
                                            // A topping needs at least one ingredient already
                                            // recorded on the slab's ProductManager. An empty slab
                                            // sends it back.
                                            if (WaffleSlab.GetComponent<ProductManager>().ingredientIDs.Count > 0)
                                            {
                                                // Children before the one matching the dragged ID
                                                // set shouldMoveOrigin, and the match resets it and
                                                // breaks. Example: ID 58 at child 3 sets it at
                                                // children 0 to 2, then places the item and clears
                                                // it. If no child matches, it stays true.
                                                for (int i = 0; i < WaffleSlab.transform.childCount; i++)
                                                {
                                                    if (idBounds == WaffleSlab.transform.GetChild(i).gameObject.GetComponent<IngredientDetails>().ID)
                                                    {
                                                        PutSelectedToTarget(hit1.collider.transform);
                                                        shouldMove = false;
                                                        shouldMoveOrigin = false;
                                                        // Each onboarding step is swapped for the one that
                                                        // follows a successful slab placement: chocolate
                                                        // syrup to waffle ready, blueberry syrup to ice
                                                        // cream delivery, strawberry syrup to dish ready.
                                                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrupOnWaffle && OnBoarding.instance.onBoardingPlaying)
                                                        {
                                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrupOnWaffle);
                                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WaffleIsReady);
                                                        }
                                                        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrupOnTable && OnBoarding.instance.onBoardingPlaying)
                                                        {
                                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrupOnTable);
                                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragIceCreamDishToCustomer);
                                                        }
                                                        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15 && OnBoarding.instance.onBoardingPlaying)
                                                        {
                                                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15);
                                                            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DishReady_level15);
                                                        }
                                                        break;

                                                    }
                                                    else
                                                    {
                                                        shouldMoveOrigin = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                shouldMoveOrigin = true;
                                            }
                                        }

                                    }
                                    // Only shouldMove is read at the end of the method, so the
                                    // local decision has to be copied into it.
                                    if (shouldMoveOrigin && selectedObject != null)
                                    {
                                        shouldMove = true;
                                    }
                                }
                                else
                                {
                                    if (selectedObject != null)
                                    {
                                        shouldMove = true;
                                    }
                                }
                            }
                            else
                            {
                                if (selectedObject != null)
                                {
                                    shouldMove = true;
                                }
                            }
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("Customer"))
                    {
                        Transform t = hit1.collider.transform;
                        MoveCustomer moveCustomer = t.GetComponent<MoveCustomer>();
                        // A customer who is walking in or out (isComing or isGoing) is never
                        // matched, and the item still goes through the matched check below.
                        if (!moveCustomer.isComing && !moveCustomer.isGoing)
                        {
                            // CheckProduct runs only while canMatchWithCustomers is set, and never
                            // for the egg, bacon or sausage items, which are compared by exact
                            // name. It receives itemSelected rather than selectedObject.
                            if (canMatchWithCustomers && !selectedObject.name.Equals("Eggs") && !selectedObject.name.Equals("Egg_Burnt") && !selectedObject.name.Equals("Bacon") && !selectedObject.name.Equals("Bacon_Burnt") && !selectedObject.name.Equals("Sausage") && !selectedObject.name.Equals("Sausage_Burnt"))
                            {
                                CheckProduct(t, itemSelected.transform);
                            }
                        }
                        // The permission is cleared on every drop onto a customer, so each further
                        // match needs it set again.
                        canMatchWithCustomers = false;
                        // Without a match the item is reset directly instead of through
                        // TraverseBack. With a match, EnableItem runs and the order display is
                        // reset.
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
                    else if (hit1.collider.gameObject.name.Contains("Storage"))
                    {
                        if (!OnBoarding.instance.onBoardingPlaying)
                        {
                            Transform t = hit1.collider.transform;
                            int id = hit1.collider.gameObject.GetComponent<StorageDetails>().ID;
                            // The lid of the dropped-on slot returns to order 13 whatever the
                            // outcome.
                            storageContainerTop[id].GetComponent<SpriteRenderer>().sortingOrder = 13;
                            if (selectedObject != null)
                            {
                                if (!selectedObject.name.Contains("Item"))
                                {
                                    if (selectedObject.name.Contains("Slab"))
                                    {
                                        List<int> ids = selectedObject.GetComponent<ProductManager>().ingredientIDs;
                                        // Only a finished slab (holding 62, 63, 65 or 58) can be
                                        // stored, and only in a slot whose child 0 has an empty
                                        // ingredient list.
                                        if (ids.Contains(62) || ids.Contains(63) || ids.Contains(65) || ids.Contains(58))
                                        {
                                            if (t.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Count <= 0)
                                            {
                                                previousSelectedObject = selectedObject;
                                                // DOTween.PauseAll halts every running tween,
                                                // including the hover lid and scale tweens. The lid
                                                // tween to 0.36 is created afterwards, so the pause
                                                // does not stop it.
                                                DOTween.PauseAll();
                                                storageContainerTop[id].transform.DOLocalMoveY(0.36f, 0.2f);
                                                t.GetChild(0).gameObject.SetActive(true);
                                                PutSelectedToTarget(t.transform);
                                                bool shouldStartCooking = true;
                                                // Cooking starts only if every StorageItems slot has
                                                // child 0 active and holding ID 57. With no slots
                                                // the flag stays true. Example: three slots with the
                                                // second one empty stop the check at i = 1.
                                                for (int i = 0; i < StorageItems.Length; i++)
                                                {
                                                    if (!StorageItems[i].transform.GetChild(0).gameObject.activeSelf)
                                                    {
                                                        shouldStartCooking = false;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        if (StorageItems[i].transform.GetChild(0).gameObject.activeSelf)
                                                        {
                                                            if (!StorageItems[i].transform.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Contains(57))
                                                            {
                                                                shouldStartCooking = false;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                if (shouldStartCooking)
                                                {
                                                    // Global.isAlldoomFilled is set before
                                                    // CheckAllDoomplateFilld runs, so that call sees the
                                                    // full state.
                                                    Global.isAlldoomFilled = true;
                                                    CheckAllDoomplateFilld();
                                                }

                                                storageContainerTop[id].GetComponent<SpriteRenderer>().sortingOrder = 13;

                                                // ids refers to the dragged slab's own
                                                // ProductManager list, so Clear empties that list on
                                                // the component, after PutSelectedToTarget has run.
                                                ids.Clear();
                                            }
                                            else
                                            {
                                                shouldMove=true;
                                            }
                                        }
                                        else
                                        {
                                            shouldMove = true;
                                        }
                                    }
                                    else
                                    {
                                        shouldMove = true;
                                    }
                                }
                                else
                                {
                                    shouldMove = true;
                                }
                            }
                            else
                            {
                                shouldMove = true;
                            }
                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                    else if (hit1.collider.gameObject.name.Contains("DustBin"))
                    {
                        // A dustbin drop is handled entirely by HandleDustBin and leaves
                        // shouldMove untouched.
                        HandleDustBin();
                    }
                    else
                    {
                        // An unrecognised target resets the item on the spot with checkWithPlate
                        // cleared, without the TraverseBack animation.
                        if (selectedObject != null)
                        {
                            checkWithPlate = false;
                            resetSelected();
                        }
                    }
                }
                else
                {
                    // The drop ray hit nothing: the item goes back.
                    checkWithPlate = false;
                    resetSelected();
                }
            }
                else
                {
                    // A release without movement counts as a tap: a ray from the pointer position is used for the
                    // refill popup checks, and the item is reset.
                    EnableItem();

                    // Unlike the drop ray, this one goes from the camera through the pointer and
                    // has no length limit.
                    Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (!hit.collider.gameObject.name.Equals("Refill_Popup"))
                        {
                            if (InGameState.instance.refillPopup.activeSelf)
                            {
                                InGameState.instance.DisableRefillPopupNotPurchased();
                            }
                        }
                        if (isRefillButtonPressed)
                        {
                            if (hit.collider.gameObject.name.Equals("CupCakeRefillButton"))
                            {
                                InGameState.instance.refillPopup.SetActive(true);
                                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
                                refillSpecialItem.SetActive(false);
                                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                            }
                        }
                    }
                    // After a tap the item is always reset, following EnableItem above.
                    if (selectedObject != null)
                    {
                        checkWithPlate = false;
                        resetSelected();
                    }
                }
        }
        // These per-gesture flags are cleared on every release, whatever the input mode or
        // outcome, so the next press starts fresh.
        moved = false;
        matched = false;
        isRefillButtonPressed = false;
        // With no cupcakes left, the refill item is shown and ComputeSize runs only when it
        // switches on. Shadow 0 of SpecialItem2 is hidden on every such release.
        if (Global.CupCakeCount <= 0)
        {
            if (!refillSpecialItem.activeSelf)
            {
                refillSpecialItem.SetActive(true);
                InGameState.instance.ComputeSize();
            }
            SpecialItem2.instance.shadowObj[0].SetActive(false);
        }

        // Plates enlarged during the drag return to platesOrignalScale on x and y, with z kept, on
        // every release.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        // The achievement check runs on every release, whatever the outcome.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);


        // shouldMove is cleared before TraverseBack starts, so a later release cannot start it
        // again. When no return is pending, EnablePlateParticle runs instead, which includes taps
        // and releases outside SelectAndPut.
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

    #endregion

}
