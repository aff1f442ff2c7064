/*
 * Handles each drag update when the input type is SelectAndPut. It moves the selected object to
 * follow the pointer, raises its sprite sorting orders so it draws on top, and gives hover
 * feedback for where it would land. Raycasts along +Z from the dragged object's position drive
 * that feedback: the dustbin shows its open or closed child, a plate grows when the dragged
 * ingredient may go on the pizza it holds, and a customer grows when CheckProductDelivery returns
 * a scalable match. The fields moved, shouldPlaySFX, scaledPlatformPlate, scaledObj and
 * customerScaledObj carry state between calls, so a later frame can restore the original scales.
 */
using UnityEngine;

public partial class PizzaKitchenManager : MonoBehaviour {
    /// <summary>
    /// Does nothing while the result screen is active or GameManager.canGoInside is false. Dragging
    /// is handled only in SelectAndPut mode and only with a selected object.
    /// </summary>
    public void OnMouseDragCustom() {
        if (resultScreen.activeSelf || !GameManager.canGoInside)
            return;

        if (inputType == InputType.SelectAndPut) {
            if (selectedObject != null) {
                // Both branches move the object in the same way. The unselected branch sets only
                // the root sprite's order. The selected branch also layers the active children and
                // their toppings.
                if (!isItemSelected) {
                    // mousePositionMoved1 is the raw pointer position, used only for the movement
                    // test. mousePositionMoved adds offsetY so the object sits above the pointer.
                    // Both use scaleOffset as z, which ScreenToWorldPoint takes as the distance
                    // from the camera.
                    mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY,
                        scaleOffset);

                    // The unoffset position is compared with mousePositionPressed, so a press with
                    // no motion does not move the object or set the flags. Unity's Vector3
                    // inequality is approximate, so tiny jitter also counts as no motion.
                    if (mousePositionMoved1 != mousePositionPressed) {
                        // Neither flag is reset in this method. Once a real move happens, they
                        // stay true for whatever reads them later.
                        moved = true;
                        shouldPlaySFX = true;
                        var position = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                        selectedObject.transform.position = new Vector3(position.x, position.y, position.z);
                        // The implicit bool check skips objects without a SpriteRenderer. Order 10
                        // lifts the dragged sprite above lower orders in its sorting layer.
                        if (selectedObject.GetComponent<SpriteRenderer>())
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                    }
                }
                else {
                    // This is the same pointer handling as the unselected branch, with the offset
                    // applied only to the position the object is moved to.
                    mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY,
                        scaleOffset);

                    if (mousePositionMoved1 != mousePositionPressed) {
                        moved = true;
                        shouldPlaySFX = true;
                        var position = Camera.main.ScreenToWorldPoint(mousePositionMoved);

                        selectedObject.transform.position = new Vector3(position.x, position.y, position.z);
                        // Active children get order 11, one above the root's 10, so they draw over
                        // the root sprite.
                        var sortingOrder = 11;
                        // Children are restacked only when the root itself has a SpriteRenderer.
                        // An object with no root renderer keeps all its children's orders.
                        if (selectedObject.GetComponent<SpriteRenderer>()) {
                            for (var i = 0; i < selectedObject.transform.childCount; i++)
                                if (selectedObject.transform.GetChild(i).gameObject.activeSelf) {
                                    // Each active direct child is set to 11 before its toppings
                                    // are ordered. Inactive children are skipped.
                                    selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder =
                                        sortingOrder;
                                    // Active grandchildren are ordered by name above the base at
                                    // 11. Cheese gets 12, Pepperoni 13, Jalapeno 14 and Olives 15,
                                    // so from the bottom up they stack as base, cheese, pepperoni,
                                    // jalapeno, olives. Grandchildren with any other name keep
                                    // their current order.
                                    for (var j = 0; j < selectedObject.transform.GetChild(i).childCount; j++)
                                        if (selectedObject.transform.GetChild(i).GetChild(j).gameObject.activeSelf)
                                            switch (selectedObject.transform.GetChild(i).GetChild(j).name) {
                                                case "Cheese":
                                                    selectedObject.transform.GetChild(i).GetChild(j)
                                                            .GetComponent<SpriteRenderer>().sortingOrder =
                                                        sortingOrder + 1;
                                                    break;
                                                case "Olives":
                                                    selectedObject.transform.GetChild(i).GetChild(j)
                                                            .GetComponent<SpriteRenderer>().sortingOrder =
                                                        sortingOrder + 4;
                                                    break;
                                                case "Pepperoni":
                                                    selectedObject.transform.GetChild(i).GetChild(j)
                                                            .GetComponent<SpriteRenderer>().sortingOrder =
                                                        sortingOrder + 2;
                                                    break;
                                                case "Jalapeno":
                                                    selectedObject.transform.GetChild(i).GetChild(j)
                                                            .GetComponent<SpriteRenderer>().sortingOrder =
                                                        sortingOrder + 3;
                                                    break;
                                            }
                                }

                            // The root is set back to 10 after its children, keeping it below the
                            // layers assigned above.
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                    }
                }

                // Called on every drag update that has a selection, whether or not the pointer
                // moved, before any of the hover tests run.
                ResetCustomerOrderScale();
                RaycastHit hit;
                // The ray starts at the dragged object's position and points along +Z into the
                // scene. It uses 3D Physics, so only 3D colliders are found. If it hits nothing,
                // the dustbin keeps whatever open or closed state it had.
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit)) {
                    // The collider name must equal "DustBin" exactly. Any other hit shows the
                    // closed child and hides the open one.
                    if (hit.collider.name.Equals("DustBin")) {
                        dustbin.transform.Find("open").gameObject.SetActive(true);
                        dustbin.transform.Find("close").gameObject.SetActive(false);
                    }
                    else {
                        dustbin.transform.Find("open").gameObject.SetActive(false);
                        dustbin.transform.Find("close").gameObject.SetActive(true);
                    }
                }

                RaycastHit hit1;
                // Cheese is recognised by a name built from upgrade index 3 of the current city,
                // with no "(Clone)" suffix. For example, level 2 gives "PizzaCheese_2". The other
                // ingredient checks below require the clone suffix.
                if (selectedObject.name.Equals("PizzaCheese_" +
                                               UpgradeManager.ingredientUpgardePerCity[Global.cityID]
                                                   .ingredientUpgrade[3].upgradeLevel)) {
                    // Only a collider whose name contains "Plate" and whose first child has a
                    // sprite counts as a target. Any other hit falls to the else branch, and a
                    // missed ray changes no plate.
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit1))
                        if (hit1.collider.gameObject.name.Contains("Plate") &&
                            hit1.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                            null) {
                            var mySprite = hit1.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                .sprite;
                            if (mySprite != null) {
                                var clientNumber =
                                    UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0]
                                        .upgradeLevel;
                                // Every slab is reset first, so at most one plate is enlarged at a
                                // time. The hit plate then grows by 0.125 on x and y and keeps its
                                // z. For example, platesOrignalScale 1 becomes 1.125.
                                for (var j = 0; j < slab.Length; j++)
                                    slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                hit1.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f,
                                    platesOrignalScale + 0.125f,
                                    hit1.collider.gameObject.transform.localScale.z);
                                // The enlarged plate is remembered so a later rejection can shrink
                                // it back without touching every slab.
                                scaledPlatformPlate = hit1.collider.gameObject.transform;
                            }
                        }
                        else {
                            // The ray hit something that is not a usable plate, so all slabs
                            // return to their original scale with z set to 1.
                            for (var i = 0; i < slab.Length; i++)
                                slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                }

                RaycastHit hit2;
                // The name is built from upgrade index 2 and ends in "(Clone)", as Unity names
                // instantiated copies. For example, level 1 gives "Ingredient2_1(Clone)". The test
                // matches nothing if the object was not instantiated.
                if (selectedObject.name.Equals("Ingredient2_" +
                                               UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[
                                                   2].upgradeLevel + "(Clone)"))
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2)) {
                        if (hit2.collider.gameObject.name.Contains("Plate") &&
                            hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                            null) {
                            // The sprite on the plate's first child decides whether this
                            // ingredient is accepted. It is rejected when the name equals PC_,
                            // PRC_, PCO_ or PRCO_ followed by the level at upgrade index 0, or
                            // when the name contains "WP" anywhere. For example, at level 3 a
                            // sprite named "PC_3" is rejected.
                            if (hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                .sprite != null)
                                if (!hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("PC_" + UpgradeManager.ingredientUpgardePerCity[Global
                                            .cityID].ingredientUpgrade[0].upgradeLevel) && !hit2
                                        .collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("PRC_" + UpgradeManager.ingredientUpgardePerCity[Global
                                                .cityID]
                                            .ingredientUpgrade[0].upgradeLevel) && !hit2.collider.gameObject.transform
                                        .GetChild(0).GetComponent<SpriteRenderer>().sprite.name.Equals("PCO_" +
                                            UpgradeManager
                                                .ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0]
                                                .upgradeLevel) && !hit2.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<SpriteRenderer>().sprite.name.Equals("PRCO_" +
                                            UpgradeManager
                                                .ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0]
                                                .upgradeLevel) && !hit2.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<SpriteRenderer>().sprite.name.Contains("WP")) {
                                    for (var j = 0; j < slab.Length; j++)
                                        slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                    // The plate is accepted, so all slabs are reset and only this
                                    // plate is enlarged by 0.125 on x and y.
                                    hit2.collider.gameObject.transform.localScale =
                                        new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f,
                                            hit2.collider.gameObject.transform.localScale.z);
                                    scaledPlatformPlate = hit2.collider.gameObject.transform;
                                }
                                else if (scaledPlatformPlate != null) {
                                    scaledPlatformPlate.localScale = new Vector3(platesOrignalScale,
                                        platesOrignalScale,
                                        scaledPlatformPlate.localScale.z);
                                    scaledPlatformPlate = null;
                                }
                        }
                        else {
                            // The ray hit a non-plate collider, or a plate whose first child has
                            // no sprite, so every slab returns to its original scale.
                            for (var i = 0; i < slab.Length; i++)
                                slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                    }

                RaycastHit hit3;
                // The name uses upgrade index 3, the same index as the cheese check, plus
                // "(Clone)". The rejected sprite names are PO_, PRO_, PCO_ and PRCO_ followed by
                // the level at index 0, or any name containing "WP".
                if (selectedObject.name.Equals("Ingredient3_" +
                                               UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[
                                                   3].upgradeLevel + "(Clone)"))
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit3)) {
                        if (hit3.collider.gameObject.name.Contains("Plate") &&
                            hit3.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                            null) {
                            if (hit3.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                .sprite != null)
                                if (!hit3.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("PO_" + UpgradeManager.ingredientUpgardePerCity[Global
                                            .cityID].ingredientUpgrade[0].upgradeLevel) && !hit3
                                        .collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("PRO_" + UpgradeManager.ingredientUpgardePerCity[Global
                                                .cityID]
                                            .ingredientUpgrade[0].upgradeLevel) && !hit3.collider.gameObject.transform
                                        .GetChild(0).GetComponent<SpriteRenderer>().sprite.name.Equals("PCO_" +
                                            UpgradeManager
                                                .ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0]
                                                .upgradeLevel) && !hit3.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<SpriteRenderer>().sprite.name.Equals("PRCO_" +
                                            UpgradeManager
                                                .ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0]
                                                .upgradeLevel) && !hit3.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<SpriteRenderer>().sprite.name.Contains("WP")) {
                                    for (var j = 0; j < slab.Length; j++)
                                        slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                    // An acceptable plate grows by 0.125 after all slabs are
                                    // reset, then becomes the remembered scaled plate.
                                    hit3.collider.gameObject.transform.localScale =
                                        new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f,
                                            hit3.collider.gameObject.transform.localScale.z);
                                    scaledPlatformPlate = hit3.collider.gameObject.transform;
                                }
                                else if (scaledPlatformPlate != null) {
                                    scaledPlatformPlate.localScale = new Vector3(platesOrignalScale,
                                        platesOrignalScale,
                                        scaledPlatformPlate.localScale.z);
                                    scaledPlatformPlate = null;
                                }
                        }
                        else {
                            for (var i = 0; i < slab.Length; i++)
                                slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                    }

                RaycastHit hit4;
                // The name uses upgrade index 6 plus "(Clone)". Its rules differ from the two
                // checks above. It is rejected on WPB_ or WPSB_ with the level at index 4, on an
                // exact P_ with the level at index 0, or on any name containing PR, PO or PC. For
                // example, when index 0 is at level 0, "P_0" is rejected.
                if (selectedObject.name.Equals("Ingredient6_" +
                                               UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[
                                                   6].upgradeLevel + "(Clone)"))
                    if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit4)) {
                        if (hit4.collider.gameObject.name.Contains("Plate") &&
                            hit4.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite !=
                            null) {
                            if (hit4.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                .sprite != null)
                                if (!hit4.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("WPB_" + UpgradeManager.ingredientUpgardePerCity[Global
                                            .cityID].ingredientUpgrade[4].upgradeLevel) && !hit4
                                        .collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("WPSB_" + UpgradeManager.ingredientUpgardePerCity[Global
                                                .cityID].ingredientUpgrade[4]
                                            .upgradeLevel) && !hit4.collider.gameObject.transform.GetChild(0)
                                        .GetComponent<SpriteRenderer>().sprite.name.Contains("PR") && !hit4
                                        .collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Equals("P_" + UpgradeManager.ingredientUpgardePerCity[Global
                                                .cityID]
                                            .ingredientUpgrade[0].upgradeLevel) && !hit4.collider.gameObject.transform
                                        .GetChild(0).GetComponent<SpriteRenderer>().sprite.name.Contains("PO") && !hit4
                                        .collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>()
                                        .sprite.name.Contains("PC")) {
                                    for (var j = 0; j < slab.Length; j++)
                                        slab[j].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                                    // The accepted plate is enlarged the same way as in the other
                                    // ingredient checks: slabs reset, then +0.125 on x and y.
                                    hit4.collider.gameObject.transform.localScale =
                                        new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f,
                                            hit4.collider.gameObject.transform.localScale.z);
                                    scaledPlatformPlate = hit4.collider.gameObject.transform;
                                }
                                else if (scaledPlatformPlate != null) {
                                    scaledPlatformPlate.localScale = new Vector3(platesOrignalScale,
                                        platesOrignalScale,
                                        scaledPlatformPlate.localScale.z);
                                    scaledPlatformPlate = null;
                                }
                        }
                        else {
                            for (var i = 0; i < slab.Length; i++)
                                slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1f);
                        }
                    }

                RaycastHit hit5;
                // This customer check runs for any selected object, not just the ingredients
                // matched above, and casts its own ray from the same position.
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit5)) {
                    // Any collider whose name contains "Customer" counts as a customer target.
                    if (hit5.collider.gameObject.name.Contains("Customer")) {
                        ResetCustomerOrderScale();

                        // Every customer is first reset to its stored x and y scale with z set to
                        // 1, so at most one customer is enlarged after this step.
                        for (var i = 0; i < scaleCustomers.Length; i++)
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX,
                                scaleCustomers[i].originalScaleY,
                                1f);

                        // The result is stored in scaledObj even when it is null. A customer grows
                        // only when the result is non-null and isScaleCustomer is true.
                        scaledObj = CheckProductDelivery(hit5.collider.gameObject.transform,
                            selectedObject.transform);
                        if (scaledObj != null && scaledObj.isScaleCustomer) {
                            // The exact collider name picks the entry in scaleCustomers. Customer1
                            // to Customer3 grow by 0.005 on x and y, and Customer4 to Customer8 by
                            // 0.015. For example, originalScaleX 0.5 becomes 0.505 for Customer1.
                            // Other names containing "Customer" are not enlarged.
                            if (hit5.collider.gameObject.name.Equals("Customer1")) {
                                scaleCustomers[0].customerobj.localScale = new Vector3(
                                    scaleCustomers[0].originalScaleX + 0.005f,
                                    scaleCustomers[0].originalScaleY + 0.005f, 1f);
                                // The enlarged customer's transform is recorded so the
                                // non-customer branch below knows there is something to restore.
                                customerScaledObj = scaleCustomers[0].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer2")) {
                                scaleCustomers[1].customerobj.localScale = new Vector3(
                                    scaleCustomers[1].originalScaleX + 0.005f,
                                    scaleCustomers[1].originalScaleY + 0.005f, 1f);
                                customerScaledObj = scaleCustomers[1].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer3")) {
                                scaleCustomers[2].customerobj.localScale = new Vector3(
                                    scaleCustomers[2].originalScaleX + 0.005f,
                                    scaleCustomers[2].originalScaleY + 0.005f, 1f);
                                customerScaledObj = scaleCustomers[2].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer4")) {
                                // From Customer4 on, the increment is three times larger, at
                                // 0.015.
                                scaleCustomers[3].customerobj.localScale = new Vector3(
                                    scaleCustomers[3].originalScaleX + 0.015f,
                                    scaleCustomers[3].originalScaleY + 0.015f, 1f);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer5")) {
                                scaleCustomers[4].customerobj.localScale = new Vector3(
                                    scaleCustomers[4].originalScaleX + 0.015f,
                                    scaleCustomers[4].originalScaleY + 0.015f, 1f);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer6")) {
                                scaleCustomers[5].customerobj.localScale = new Vector3(
                                    scaleCustomers[5].originalScaleX + 0.015f,
                                    scaleCustomers[5].originalScaleY + 0.015f, 1f);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer7")) {
                                scaleCustomers[6].customerobj.localScale = new Vector3(
                                    scaleCustomers[6].originalScaleX + 0.015f,
                                    scaleCustomers[6].originalScaleY + 0.015f, 1f);
                                customerScaledObj = scaleCustomers[6].customerobj;
                            }
                            else if (hit5.collider.gameObject.name.Equals("Customer8")) {
                                scaleCustomers[7].customerobj.localScale = new Vector3(
                                    scaleCustomers[7].originalScaleX + 0.015f,
                                    scaleCustomers[7].originalScaleY + 0.015f, 1f);
                                customerScaledObj = scaleCustomers[7].customerobj;
                            }
                        }
                    }
                    else if (scaledObj != null && scaledObj.objTransform != null) {
                        scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale,
                            scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                        ResetCustomerOrderScale();
                        // Customers are restored only when one was recorded as enlarged. All
                        // entries return to their original x and y, and the recorded reference is
                        // cleared.
                        if (customerScaledObj != null) {
                            for (var i = 0; i < scaleCustomers.Length; i++) {
                                scaleCustomers[i].customerobj.localScale =
                                    new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1f);
                                customerScaledObj = null;
                            }
                        }


                        // Clearing scaledObj means this restore runs once per departure from a
                        // customer, not on every later frame.
                        scaledObj = null;
                    }
                }
            }
        }
    }
}
