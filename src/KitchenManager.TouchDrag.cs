/*
 * Moves a selected kitchen item under the pointer while it is dragged and shows, by enlarging or
 * swapping sprites, where dropping it would land: the dustbin, a plate that can take the
 * ingredient, or a customer. Each call first repositions the dragged object from the pointer, then
 * casts rays from its new position along world +Z to find what lies behind it. The rays drive four
 * separate checks: the dustbin's open/close children, one of five ingredient-to-plate rules, and
 * the customer highlight. The highlight state is kept between calls in scaledPlatformPlate,
 * scaledObj and customerScaledObj, so the next call can shrink whatever was enlarged before.
 */
using DG.Tweening;
using UnityEngine;

public partial class KitchenManager : MonoBehaviour
{

    #region Drag
    /// <summary>
    /// Takes no arguments and reads pointer state from Input.mousePosition. It relies on fields set
    /// elsewhere: selectedObject, mousePositionPressed, inputType and the scale tables. Every
    /// effect is on scene transforms or those fields, and nothing is returned.
    /// </summary>
    public void OnMouseDragCustom()
    {
        // No dragging feedback while the result screen is shown or while GameManager.canGoInside
        // is false, and dragging only applies in SelectAndPut mode with an object picked up.
        if (resultScreen.activeSelf)
            return;
        if (GameManager.canGoInside == false)
            return;
        if (inputType.Equals(InputType.SelectAndPut) && selectedObject != null)
        {
            if (!isItemSelected)
            {
                // mousePositionMoved1 is the raw pointer position, kept only to compare with the
                // press position. mousePositionMoved is raised by offsetY pixels so the item sits
                // above the finger instead of under it. Both use scaleOffset as z, which
                // ScreenToWorldPoint takes as the distance in front of the camera.
                mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                // The item does not move until the pointer leaves the exact press position, so a
                // tap without motion leaves moved false and the item in place.
                if (mousePositionMoved1 != mousePositionPressed)
                {
                    moved = true;
                    Vector3 objectPos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                    selectedObject.transform.position = new Vector3(objectPos.x, objectPos.y, objectPos.z);
                    // Called after every reposition, so the sorting order is updated each time the
                    // item follows the pointer.
                    ChangeSortingOrder();
                }
            }
            else
            {
                // Same follow step as the first branch, for an item already marked as selected.
                mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                if (mousePositionMoved1 != mousePositionPressed)
                {
                    moved = true;
                    Vector3 objectPos = Camera.main.ScreenToWorldPoint(mousePositionMoved);
                    selectedObject.transform.position = new Vector3(objectPos.x, objectPos.y, objectPos.z);
                    ChangeSortingOrder();
                }
            }
            // Called on every drag update before any raycast, and called again below when a
            // customer is under the item or a customer highlight is cleared.
            ResetCustomerOrderScale();
            RaycastHit hit;
            // The ray starts at the dragged item and points along world +Z, so it finds the
            // collider lying behind the item on screen. If it hits nothing, the dustbin keeps
            // whatever state it had from the last call.
            if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit))
            {
                if (hit.collider.name.Equals("DustBin"))
                {
                    // The dustbin's "open" and "close" children are mutually exclusive: only the
                    // one matching the hit is active.
                    dustbin.transform.Find("open").gameObject.SetActive(true);
                    dustbin.transform.Find("close").gameObject.SetActive(false);
                }
                else
                {
                    dustbin.transform.Find("open").gameObject.SetActive(false);
                    dustbin.transform.Find("close").gameObject.SetActive(true);
                }
            }

            #region Step 1
            RaycastHit hit2;

            // The expected name is built from the current city's upgrade level. For example, an
            // ingredient 1 level of 2 matches only "Ingredient1_Cooked2", so items at other levels
            // skip this step.
            if (selectedObject.name.Equals("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
            {
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit2))
                {
                    // A target qualifies only if its name contains "Plate", its first child
                    // already shows a sprite, and its PlateDetails.ID is below 3. This step and
                    // steps 3 and 4 use plates with IDs 0 to 2, while steps 2 and 5 use IDs above
                    // 2.
                    if (hit2.collider.gameObject.name.Contains("Plate") &&
                        hit2.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null && hit2.collider.gameObject.GetComponent<PlateDetails>().ID < 3)
                    {
                        string spriteName = hit2.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>().spriteName;
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            // The plate is highlighted only when its product spriteName contains
                            // neither character. Otherwise a plate enlarged earlier is restored
                            // and forgotten. If spriteName is null or empty, no scales change at
                            // all.
                            if (!(spriteName.Contains("4")) && !(spriteName.Contains("1")))
                            {

                                for (int i = 0; i < slab.Length / 2; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                                }
                                // The hovered plate is enlarged by a fixed 0.125 over the base
                                // scale, for example 1 becomes 1.125, while its z scale is kept.
                                // It is then recorded so a later call can shrink it back.
                                hit2.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit2.collider.gameObject.transform.localScale.z);
                                scaledPlatformPlate = hit2.collider.gameObject.transform;
                            }
                            else if (scaledPlatformPlate != null)
                            {
                                // Only one plate is tracked in scaledPlatformPlate. Clearing it
                                // here means the next qualifying plate starts from a clean state.
                                scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                scaledPlatformPlate = null;
                            }
                        }
                    }
                    else
                    {
                        // Any other hit, whether not a plate, an empty plate, or a plate from the
                        // wrong ID group, puts every slab back to the base scale with z set to 1.
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                        }
                    }
                }
            }
            #endregion

            #region Step 2
            RaycastHit hit3;

            // The cooked name for ingredient 5 carries two levels, the ingredient upgrade and the
            // appliance upgrade, joined by "_". Ingredient level 1 with appliance level 3 gives
            // "Ingredient5_Cooked1_3".
            if (selectedObject.name.Equals("Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" +
                UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
            {
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit3))
                {
                    // Same plate test as step 1, but only plates with PlateDetails.ID greater than
                    // 2 qualify, and the sprite name must avoid a different pair of characters.
                    if (hit3.collider.gameObject.name.Contains("Plate") &&
                        hit3.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null && hit3.collider.gameObject.GetComponent<PlateDetails>().ID > 2)
                    {
                        string spriteName = hit3.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>().spriteName;
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            if (!(spriteName.Contains("0")) && !(spriteName.Contains("5")))
                            {

                                for (int i = 3; i < slab.Length; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                                }
                                hit3.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit3.collider.gameObject.transform.localScale.z);
                                scaledPlatformPlate = hit3.collider.gameObject.transform;
                            }
                            else if (scaledPlatformPlate != null)
                            {
                                scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                scaledPlatformPlate = null;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                        }
                    }
                }
            }
            #endregion

            #region Step 3
            RaycastHit hit4;

            // Steps 3, 4 and 5 match uncooked items by their instantiated name, because Unity
            // appends "(Clone)" to objects created with Instantiate. For example,
            // "Ingredient2_1(Clone)" at level 1.
            if (selectedObject.name.Equals("Ingredient2_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel + "(Clone)"))
            {
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit4))
                {
                    if (hit4.collider.gameObject.name.Contains("Plate") &&
                        hit4.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null && hit4.collider.gameObject.GetComponent<PlateDetails>().ID < 3)
                    {
                        string spriteName = hit4.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>().spriteName;
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            if (!(spriteName.Contains("4")) && !(spriteName.Contains("2")))
                            {

                                // In steps 3 to 5 every slab is reset before the hovered plate is
                                // enlarged, so at most one slab stays enlarged after the loop.
                                for (int i = 0; i < slab.Length; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                                }
                                hit4.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit4.collider.gameObject.transform.localScale.z);
                                scaledPlatformPlate = hit4.collider.gameObject.transform;
                            }
                            else if (scaledPlatformPlate != null)
                            {
                                scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                scaledPlatformPlate = null;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                        }
                    }
                }
            }
            #endregion

            #region Step 4
            RaycastHit hit5;
            // Same pattern as step 3 for ingredient 3, on plates with IDs 0 to 2.
            if (selectedObject.name.Equals("Ingredient3_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel + "(Clone)"))
            {
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit5))
                {
                    if (hit5.collider.gameObject.name.Contains("Plate") &&
                        hit5.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null && hit5.collider.gameObject.GetComponent<PlateDetails>().ID < 3)
                    {
                        string spriteName = hit5.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>().spriteName;
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            if (!(spriteName.Contains("4")) && !(spriteName.Contains("3")))
                            {

                                for (int i = 0; i < slab.Length; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                                }
                                hit5.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit5.collider.gameObject.transform.localScale.z);
                                scaledPlatformPlate = hit5.collider.gameObject.transform;
                            }
                            else if (scaledPlatformPlate != null)
                            {
                                scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                scaledPlatformPlate = null;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                        }
                    }
                }
            }
            #endregion

            #region Step 5
            RaycastHit hit6;
            // Same pattern for ingredient 6, on plates with IDs above 2.
            if (selectedObject.name.Equals("Ingredient6_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel + "(Clone)"))
            {
                if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit6))
                {
                    if (hit6.collider.gameObject.name.Contains("Plate") &&
                        hit6.collider.gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite != null && hit6.collider.gameObject.GetComponent<PlateDetails>().ID > 2)
                    {
                        string spriteName = hit6.collider.gameObject.transform.GetChild(0).GetComponent<ProductManager>().spriteName;
                        if (!string.IsNullOrEmpty(spriteName))
                        {
                            if (!(spriteName.Contains("0")) && !(spriteName.Contains("6")))
                            {

                                for (int i = 0; i < slab.Length; i++)
                                {
                                    slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                                }
                                hit6.collider.gameObject.transform.localScale = new Vector3(platesOrignalScale + 0.125f, platesOrignalScale + 0.125f, hit6.collider.gameObject.transform.localScale.z);
                                scaledPlatformPlate = hit6.collider.gameObject.transform;
                            }
                            else if (scaledPlatformPlate != null)
                            {
                                scaledPlatformPlate.localScale = new Vector3(platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                scaledPlatformPlate = null;
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < slab.Length; i++)
                        {
                            slab[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, 1);
                        }
                    }

                }
            }
            #endregion            

            #region Scale Items

            RaycastHit scaleHit;
            // This ray is cast independently of the ones above, so customer highlighting works for
            // any dragged item, not only the named ingredients.
            if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out scaleHit))
            {
                // Customers are found by a name containing "Customer". Before any new highlight,
                // every customer goes back to its stored originalScaleX/originalScaleY, so only
                // one can stay enlarged.
                if (scaleHit.collider.gameObject.name.Contains("Customer"))
                {
                    ResetCustomerOrderScale();
                    for (int i = 0; i < scaleCustomers.Length; i++)
                    {
                        scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                    }

                    // CheckProductDelivery decides from the customer and the dragged item whether
                    // there is something to highlight. When it returns null, every customer stays
                    // at its original scale.
                    scaledObj = CheckProductDelivery(scaleHit.collider.gameObject.transform, selectedObject.transform);
                    if (scaledObj != null)
                    {
                        if (scaledObj.isScaleCustomer)
                        {
                            if (scaleHit.collider.gameObject.name.Equals("Customer1"))
                            {
                                // Customers 1 to 3 grow by 0.005 on x and y. For example, an
                                // original scale of 0.3 becomes 0.305. Customers 4 to 6 further
                                // down grow by 0.015 instead. z is fixed at 1.
                                scaleCustomers[0].customerobj.localScale = new Vector3(scaleCustomers[0].originalScaleX + 0.005f, scaleCustomers[0].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[0].customerobj;
                            }
                            else if (scaleHit.collider.gameObject.name.Equals("Customer2"))
                            {
                                scaleCustomers[1].customerobj.localScale = new Vector3(scaleCustomers[1].originalScaleX + 0.005f, scaleCustomers[1].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[1].customerobj;
                            }
                            else if (scaleHit.collider.gameObject.name.Equals("Customer3"))
                            {
                                scaleCustomers[2].customerobj.localScale = new Vector3(scaleCustomers[2].originalScaleX + 0.005f, scaleCustomers[2].originalScaleY + 0.005f, 1);
                                customerScaledObj = scaleCustomers[2].customerobj;
                            }
                            else if (scaleHit.collider.gameObject.name.Equals("Customer4"))
                            {
                                // The hit customer is matched by its exact name, and each name is
                                // paired with a fixed index into scaleCustomers. This assumes the
                                // array has at least six entries ordered to match.
                                scaleCustomers[3].customerobj.localScale = new Vector3(scaleCustomers[3].originalScaleX + 0.015f, scaleCustomers[3].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                            else if (scaleHit.collider.gameObject.name.Equals("Customer5"))
                            {
                                scaleCustomers[4].customerobj.localScale = new Vector3(scaleCustomers[4].originalScaleX + 0.015f, scaleCustomers[4].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                            else if (scaleHit.collider.gameObject.name.Equals("Customer6"))
                            {
                                scaleCustomers[5].customerobj.localScale = new Vector3(scaleCustomers[5].originalScaleX + 0.015f, scaleCustomers[5].originalScaleY + 0.015f, 1);
                                customerScaledObj = scaleCustomers[3].customerobj;
                            }
                        }
                    }

                }
                else if (scaledObj != null && scaledObj.objTransform != null)
                {
                    // Reached when the ray hits something other than a customer while a previous
                    // result is still held. That transform is restored to scaledObj.originalScale
                    // with its z kept, and the customer highlights are cleared. If the ray hits
                    // nothing, this reset does not happen and the last highlight stays.
                    scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    ResetCustomerOrderScale();
                    // Customers are reset only when one was recorded as enlarged, which avoids
                    // rewriting every customer's scale on each drag update.
                    if (customerScaledObj != null)
                    {
                        for (int i = 0; i < scaleCustomers.Length; i++)
                        {
                            scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                            customerScaledObj = null;
                        }
                    }
                    // Clearing scaledObj keeps this reset from running again on later updates
                    // until a customer hit sets it anew.
                    scaledObj = null;
                }
            }
            #endregion
        }
    }
    #endregion
}
