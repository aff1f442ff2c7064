/*
 * Handles the drag-and-drop cycle of the bubble tea kitchen, plus level-based unlocks,
 * upgrade-based prices and sprites, and a full reset of the counter. SelectItemFromSlab starts a
 * drag: it clones the picked object into selectedObject, hides the original in itemSelected, and
 * sets isItemSelected and canMatchWithCustomers. OnMouseUpCustom1 ends the drag. It shows the
 * hidden sources again, raycasts from the clone to find a glass, customer or dust bin, plays
 * pick-up or put-down sounds while wrongDelivery is still set, and then clears the one-shot flags
 * for the next drag. EnableItem and ResetProgress undo the same shared state outside a drop, and
 * ResetProgress also empties every glass, machine and customer.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{
    #region variables

    /// <summary>
    /// Called when the pointer is released. The source objects hidden during the drag are restored
    /// first. The dropped object is then classified for the sound step, and only the SelectAndPut
    /// input type runs the drop logic. An early return here or on the background overlay skips the
    /// flag resets at the end, so moved, matched, wrongDelivery and shouldPlaySFX keep their
    /// values.
    /// </summary>
    public void OnMouseUpCustom1()
    {
        // Cleared on every release, whether or not anything was being dragged.
        doScale = false;
        if (itemSelected != null)
        {
            // An original named "Item" sits under a glass. Its parent's PlateDetails.ID picks the
            // matching glassShadow entry, so the parent must carry that component.
            if (itemSelected.transform.name.Equals("Item"))
            {
                glassShadow[itemSelected.transform.parent.gameObject.GetComponent<PlateDetails>().ID].SetActive(true);
                itemSelected.SetActive(true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            else if (selectedObject.name.Contains("Pretzel"))
            {
                // For pretzels, the collider on the first child is switched back on as well, so
                // the pretzel can be picked up again.
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                itemSelected.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
            }
        }
        //unselect object
        if (selectedObject != null)
        {
            // ingredientobject is the ingredient source hidden while it was dragged. Its collider,
            // renderer and first child are restored, and the reference is cleared so this runs
            // once per drag.
            if (ingredientobject != null)
            {
                ingredientobject.GetComponent<BoxCollider>().enabled = true;
                ingredientobject.GetComponent<SpriteRenderer>().enabled = true;
                ingredientobject.transform.GetChild(0).gameObject.SetActive(true);
                ingredientobject = null;
            }

            // Every glass gets platesOrignalScale in x and y, whatever scale it had while the item
            // was dragged over it. Z is kept.
            for (int i = 0; i < glass.Length; i++)
            {
                glass[i].localScale = new Vector3(platesOrignalScale, platesOrignalScale, glass[i].localScale.z);
            }

            // Dragging whipped cream or boba hides its source, so the matching source is shown
            // again here.
            if (selectedObject.name.Contains("WhippedCream_"))
            {
                whipperedcreamSpoonOnIcecream.SetActive(true);
            }
            else if (selectedObject.name.Contains("Boba_"))
            {
                // The boba slot is chosen by the first digit found, checked in the order 1, 2, 3.
                // For example, "Boba_2" enables boba[1]. A name containing both "1" and "3" would
                // pick slot 0.
                if (selectedObject.name.Contains("1"))
                {
                    BobaSteamer.instance.boba[0].GetComponent<SpriteRenderer>().enabled = true; BobaSteamer.instance.boba[0].GetComponent<BoxCollider>().enabled = true;
                }
                else if (selectedObject.name.Contains("2"))
                {
                    BobaSteamer.instance.boba[1].GetComponent<SpriteRenderer>().enabled = true; BobaSteamer.instance.boba[1].GetComponent<BoxCollider>().enabled = true;
                }
                else if (selectedObject.name.Contains("3"))
                {
                    BobaSteamer.instance.boba[2].GetComponent<SpriteRenderer>().enabled = true; BobaSteamer.instance.boba[2].GetComponent<BoxCollider>().enabled = true;
                }
            }

            // scaledObj pairs a transform with its original uniform scale. The scale is written
            // back and the pair is dropped so it is not restored twice.
            if (scaledObj != null && scaledObj.objTransform != null)
            {
                scaledObj.objTransform.transform.localScale = new Vector3(scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                scaledObj = null;
            }
            GameObject _platehandled = null;
            GameObject _productHandled = null;
            GameObject _ingredientHandled = null;
            // Only the first matching component decides the kind of object: ProductManager marks a
            // plate, then IngredientDetails marks an ingredient, then ProductDetails marks a
            // product. Only the sound block after the drop reads these locals.
            if (selectedObject != null)
            {
                if (selectedObject.GetComponent<ProductManager>())
                {
                    _platehandled = selectedObject;
                }
                else if (selectedObject.GetComponent<IngredientDetails>())
                {
                    _ingredientHandled = selectedObject;
                }
                else if (selectedObject.GetComponent<ProductDetails>())
                {
                    _productHandled = selectedObject;
                }
            }
            // No drop is processed while the result screen is showing or while
            // GameManager.canGoInside is false.
            if (resultScreen.activeSelf || !GameManager.canGoInside)
            {
                return;
            }
            if (inputType == InputType.SelectAndPut)
            {
                // A release without movement counts as a tap. The clone is passed to
                // resetSelected1 and destroyed, and the hidden original is shown again.
                if (!moved)
                {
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
                        // The shadow index is totalCakeSlices minus the remaining
                        // BubbleTeaFortuneCookiesCount, clamped at 0 from below. For example, 6
                        // slices with 4 cookies left gives shadowObj[2]. Nothing clamps it from
                        // above, so the result must stay within shadowObj.
                        if (itemSelected.name.Contains("SpecialItem2"))
                        {
                            int _showObjIndex = Global.totalCakeSlices - Global.BubbleTeaFortuneCookiesCount;
                            if (_showObjIndex < 0) _showObjIndex = 0;
                            SpecialItem2.instance.shadowObj[_showObjIndex].gameObject.SetActive(true);
                            SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                        }
                        if (itemSelected.GetComponent<SpriteRenderer>() != null)
                            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                        itemSelected.SetActive(true);
                        itemSelected = null;
                    }
                    else if (itemSelected != null)
                    {
                        itemSelected.SetActive(true);
                        if (itemSelected.GetComponent<SpriteRenderer>() != null)
                            itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                        itemSelected = null;
                        isItemSelected = false;
                    }
                    // Customer matching is armed only by a new pick from the slab, so every tap
                    // disarms it.
                    canMatchWithCustomers = false;
                }
                else
                {
                    // The ray starts at the clone's x and y at z = -5 and points along +z with
                    // length 5. It therefore only finds colliders between z = -5 and z = 0 under
                    // the dropped object. If it hits nothing, no branch below runs and only the
                    // end-of-release resets apply.
                    Vector3 design = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5);
                    if (Physics.Raycast(design, Vector3.forward, out hit1, 5))
                    {
                        // Dropping onto the background overlay leaves the method at once. The
                        // clone and every flag stay as they are.
                        if (hit1.collider.gameObject.name.Equals("BG Overlay"))
                        {
                            return;
                        }
                        // Names containing "GlassChunk" also contain "Glass", so they are excluded
                        // explicitly.
                        if (hit1.collider.gameObject.name.Contains("Glass") && !hit1.collider.gameObject.name.Contains("GlassChunk"))
                        {
                            if (selectedObject != null)
                            {
                                // An ingredient dragged straight from its source (no slab item
                                // held) is handed to PutSelectedToTarget1 with the glass it was
                                // dropped on.
                                if (!isItemSelected)
                                {
                                    PutSelectedToTarget1(hit1.collider.transform);
                                    shouldMove = false;
                                }
                                else
                                {

                                    // A slab item dropped onto a glass is not placed. The original
                                    // comes back, and the clone gets its pick-time scale before it
                                    // is destroyed.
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
                                        // scaleX and scaleY are zeroed so a later drag starts from
                                        // fresh values recorded by SelectItemFromSlab.
                                        scaleX = 0;
                                        scaleY = 0;
                                        doScale = true;
                                        selectedObject = null;
                                    }
                                }
                            }
                        }
                        else if (hit1.collider.gameObject.name.Contains("Customer"))
                        {
                            // The hit customer must carry MoveCustomer. Only a customer that is
                            // neither arriving nor leaving is checked, and only when this drag
                            // began from the slab.
                            Transform _selectedCustomer = hit1.collider.transform;
                            MoveCustomer moveCustomer = _selectedCustomer.GetComponent<MoveCustomer>();
                            if (!moveCustomer.isComing && !moveCustomer.isGoing)
                            {
                                if (canMatchWithCustomers)
                                {

                                    CheckProduct(_selectedCustomer, itemSelected.transform);
                                }
                            }
                            canMatchWithCustomers = false;
                            // matched is read after CheckProduct. On no match, the original is
                            // shown again and the clone goes through resetSelected1.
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

                                // After a match, the order display scale is reset and every entry
                                // in scaleCustomers gets its stored x and y scale back, with z set
                                // to 1.
                                ResetCustomerOrderScale();
                                for (int i = 0; i < scaleCustomers.Length; i++)
                                {
                                    scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                                    customerScaledObj = null;
                                }
                            }
                            matched = false;
                        }
                        else if (hit1.collider.gameObject.name.Contains("DustBin"))
                        {
                            // The dust bin has its own handling in HandleDustBin.
                            HandleDustBin();
                        }
                        else
                        {
                            // Any other target cancels the drop and returns the clone through
                            // resetSelected1.
                            isItemSelected = false;
                            if (selectedObject != null)
                            {
                                resetSelected1();
                            }
                        }

                    }
                }
            }

            // Reached on every path except the two early returns, so the next press starts with
            // moved and matched false.
            moved = false;
            matched = false;
            // When no fortune cookies are left, the refill object is shown, InGameState recomputes
            // its size and the first special item shadow is hidden. This is checked on every
            // release, not only after a special item was used.
            if (Global.BubbleTeaFortuneCookiesCount <= 0)
            {
                if (!refillSpecialItem.activeSelf)
                {
                    refillSpecialItem.SetActive(true);
                }
                InGameState.instance.ComputeSize();
                SpecialItem2.instance.shadowObj[0].SetActive(false);
            }

            // Sounds play only while wrongDelivery is still true. It is set back to true at the
            // end of every release, so only a clear made during the drop itself silences them. A
            // plate also needs playPlatePutDownSound, which SelectItemFromSlab arms when it picks
            // up an object with a sprite.
            if (_platehandled != null && wrongDelivery && playPlatePutDownSound)
            {
                // Plates whose name contains "Slab" get their own drop sound instead of the
                // generic put-down sound.
                if (_platehandled.name.Contains("Slab"))
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_DROP_WAFFLE_ICECREAM_ON_PLATE);
                }
                else
                {
                    SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
                }
            }

            if (_productHandled != null && wrongDelivery)
            {
                // Product IDs 369 and 370 share one sound, and 368 plays two sounds in sequence.
                // Any other ID plays nothing.
                switch (_productHandled.GetComponent<ProductDetails>().ID)
                {
                    case 369:
                    case 370:
                        SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_RELEASE);
                        break;
                    case 530:
                        SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
                        break;
                    case 368:
                        SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                        SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                        break;
                }
            }
            // Ingredient sounds also need shouldPlaySFX. IDs not listed in the switch play
            // nothing.
            if (_ingredientHandled != null && wrongDelivery && shouldPlaySFX)
            {
                switch (_ingredientHandled.GetComponent<IngredientDetails>().ID)
                {
                    case 59:
                    case 60:
                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
                        break;
                    case 57:
                    case 61:
                    case 64:
                        SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
                        break;
                    case 58://mango_passionfruit
                    case 62://coconut_vanilla
                    case 63://lavender_taro
                    case 65:
                        SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
                        break;
                }
            }
            // One-shot flags go back to their defaults so the next drop starts with sound
            // suppressed for ingredients and plates.
            shouldPlaySFX = false;
            wrongDelivery = true;
            playPlatePutDownSound = false;
        }
    }



    #endregion


    #region Function to reset selected item

    /// <summary>
    /// Shows the hidden original of a slab pick again without processing a drop. isItemSelected is
    /// cleared even when nothing was held.
    /// </summary>
    public void EnableItem()
    {
        if (itemSelected != null)
        {
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            // A "Main Beverage" shows its parent's "Shadow" child again, but only if the parent
            // and that child both exist.
            if (itemSelected.name.Equals("Main Beverage"))
            {
                if (itemSelected.transform.parent != null)
                {
                    if (itemSelected.transform.parent.Find("Shadow") != null)
                    {
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
                    }
                }
            }

            // Uses the same shadow index rule as the tap branch of OnMouseUpCustom1.
            if (itemSelected.name.Contains("SpecialItem2"))
            {
                int _showObjIndex = Global.totalCakeSlices - Global.BubbleTeaFortuneCookiesCount;
                if (_showObjIndex < 0) _showObjIndex = 0;
                SpecialItem2.instance.shadowObj[_showObjIndex].gameObject.SetActive(true);
                SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
            }
            itemSelected.SetActive(true);
            if (itemSelected.GetComponent<SpriteRenderer>() != null)
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            itemSelected = null;

        }
        isItemSelected = false;
    }

    /// <summary>
    /// Marks items as unlocked once levelNo reaches their unlock level in the current city's
    /// upgrade tables. Each flag is raised from 0 to 1 only once, so totalNumberOfItemsUnlocked
    /// grows by one per item however often this runs. Example: with an unlockLevel of 8, calling
    /// with 8 sets the flag and adds 1, and calling again with 9 changes nothing. Several items can
    /// unlock in a single call.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        // The ingredient flags read ingredientUpgrade entries 7, 6, 4, 3 and 5 in that order.
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].unlockLevel &&
            Global.BubbleTeaStrawberryAndRaspberryUnlock == 0)
        {
            Global.BubbleTeaStrawberryAndRaspberryUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel &&
            Global.BubbleTeaBlackberryAndBlueberryUnlock == 0)
        {
            Global.BubbleTeaBlackberryAndBlueberryUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].unlockLevel &&
            Global.BubbleTeaMangoAndPassionFruitUnlock == 0)
        {
            Global.BubbleTeaMangoAndPassionFruitUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].unlockLevel &&
            Global.BubbleTeaCoconutAndVanillaUnlock == 0)
        {
            Global.BubbleTeaCoconutAndVanillaUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].unlockLevel &&
            Global.BubbleTeaFruitGarnishUnlock == 0)
        {
            Global.BubbleTeaFruitGarnishUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        // The product flags read productUpgrade entries 5, 4 and 3 by literal index, and the rest
        // through BubbleTeaDeliveryItems values cast to int.
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].unlockLevel &&
          Global.BubbleTeaFortuneCookiesUnlock == 0)
        {
            Global.BubbleTeaFortuneCookiesUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].unlockLevel &&
          Global.BubbleTeaCupsUnlock == 0)
        {
            Global.BubbleTeaCupsUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].unlockLevel &&
         Global.BubbleTeaLollipopUnlock == 0)
        {
            Global.BubbleTeaLollipopUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].unlockLevel &&
         Global.BubbleTeaBalloonUnlock == 0)
        {
            Global.BubbleTeaBalloonUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].unlockLevel &&
        Global.BubbleTeaPopcornUnlock == 0)
        {
            Global.BubbleTeaPopcornUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].unlockLevel &&
        Global.BubbleTeaPretzelUnlock == 0)
        {
            Global.BubbleTeaPretzelUnlock = 1;
            Global.totalNumberOfItemsUnlocked++;
        }

    }

    /// <summary>
    /// For each unlocked delivery item, the chunk variant at the item's current upgradeLevel gets
    /// the price for that level and a fixed XP value from Products. Only obj[1] of that variant is
    /// updated. Every chunk array and price array must therefore be longer than the highest
    /// upgradeLevel.
    /// </summary>
    private void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        ProductUpgrade _productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4];
        if (Global.BubbleTeaLollipopUnlock != 0)
        {
            _productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop];
            lolipopChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().price = _productUpgrade.price[_productUpgrade.upgradeLevel];
            lolipopChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().XP = Products.LolipopXP;
        }
        if (Global.BubbleTeaPopcornUnlock != 0)
        {
            _productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4];
            popcornChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().price = _productUpgrade.price[_productUpgrade.upgradeLevel];
            popcornChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().XP = Products.PopcornXP;
        }
        if (Global.BubbleTeaCupsUnlock != 0)
        {
            _productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups];
            cupChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().price = _productUpgrade.price[_productUpgrade.upgradeLevel];
            cupChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().XP = Products.CupsXP;
        }
        if (Global.BubbleTeaBalloonUnlock != 0)
        {
            _productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon];
            baloonChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().price = _productUpgrade.price[_productUpgrade.upgradeLevel];
            baloonChunk[_productUpgrade.upgradeLevel].obj[1].GetComponent<ProductDetails>().XP = Products.BaloonXP;
        }

        // Each glass keeps its ingredient layers under its first child. Every layer with
        // IngredientDetails gets the sprite for the upgrade level of the table its case reads.
        // Children without the component, and IDs not listed, keep their sprite.
        foreach (var mix in glass)
        {
            Transform itemTransform = mix.GetChild(0);
            IngredientUpgrade _ingredientUpgrade1;
            ApplianceUpgrade _ApplianceUpgrade;
            // upgradIndex only carries the table entry chosen by each case. IDs 76, 81 and 84 read
            // ingredientUpgrade entries 0, 5 and 3, while every other listed ID reads
            // applianceUpgrade entry 1.
            int upgradIndex = 0;
            for (int child = 0; child < itemTransform.childCount; child++)
            {
                if (itemTransform.GetChild(child).GetComponent<IngredientDetails>())
                {
                    switch (itemTransform.GetChild(child).GetComponent<IngredientDetails>().ID)
                    {
                        case 76://Whipped cream
                            upgradIndex = 0;
                            _ingredientUpgrade1 = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = whippedCreamWithTeaSprite[_ingredientUpgrade1.upgradeLevel];
                            break;
                        case 77://Lime And Matcha
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = lime_MatchaSpriteTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 78://Taro and Lavander
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = taro_LavenderSpriteTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 79://Coconut And Vanilla
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = coconut_VanilaSpriteTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 80://Mango And Passion Fruit
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = mango_PassionFruitSpriteTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 81://Fruit garnish
                            upgradIndex = 5;
                            _ingredientUpgrade1 = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = fruitgarnishWithTeaSprite[_ingredientUpgrade1.upgradeLevel];
                            break;
                        case 82://Blueberry,Blackberry
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = blueberry_BlackberryTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 83://Strawberry,Raspberry
                            upgradIndex = 1;
                            _ApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = strawberry_RaspberrySpriteTeaSprite[_ApplianceUpgrade.upgradeLevel];
                            break;
                        case 84:
                            upgradIndex = 3;
                            _ingredientUpgrade1 = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradIndex];
                            itemTransform.GetChild(child).GetComponent<SpriteRenderer>().sprite = bobaWithTeaSprite[_ingredientUpgrade1.upgradeLevel];
                            break;
                    }
                }
            }
        }

    }



    #endregion


    /// <summary>
    /// ///////////////////// Kitchen Game Input And Functions
    /// </summary>
    /// <param name="itemSelected"></param>


    void SelectItemFromSlab(Transform itemSelected)
    {
        // Starts a drag only when nothing is already being dragged. The press position is stored
        // with z set to scaleOffset, and moved is cleared so the release can tell a tap from a
        // drag.
        if (selectedObject == null)
        {
            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            // The clone is what moves. scaleX and scaleY end up holding the original's x and y
            // scale, which is written back to the clone before it is destroyed.
            selectedObject = Instantiate(itemSelected.gameObject);
            scaleX = selectedObject.transform.localScale.x;
            scaleY = selectedObject.transform.localScale.y;
            selectedObject.transform.position = itemSelected.position;
            scaleX = itemSelected.localScale.x;
            scaleY = itemSelected.localScale.y;

            // The parameter shadows the field, so this. refers to the field, which keeps the
            // original object and hides it for the length of the drag.
            this.itemSelected = itemSelected.gameObject;
            this.itemSelected.transform.position = itemSelected.position;
            this.itemSelected.SetActive(false);

            // Both flags mark this as a slab pick, which OnMouseUpCustom1 may deliver to a
            // customer.
            isItemSelected = true;
            canMatchWithCustomers = true;
            // Only a clone with a sprite plays the pick-up sound, arms the plate put-down sound
            // and is drawn at order 18, above the counter.
            if (selectedObject.GetComponent<SpriteRenderer>().sprite != null)
            {
                playPlatePutDownSound = true;
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                // Instantiate appends "(Clone)" to the name, so both forms are accepted.
                if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
                {
                    // Each active layer is drawn above the base at 18. _index starts at 19 and is
                    // not reset per child, so an unlisted child name keeps the previous child's
                    // value. For example, "Wcr" followed by an unknown name puts both at 21.
                    int _index = 19;
                    for (int i = 0; i < selectedObject.transform.childCount; i++)
                    {
                        if (selectedObject.transform.GetChild(i).gameObject.activeSelf)
                        {
                            switch (selectedObject.transform.GetChild(i).name)
                            {
                                case "Wcr":
                                    _index = 21;
                                    break;
                                case "Lmch":
                                    _index = 19;
                                    break;
                                case "Tlv":
                                    _index = 19;
                                    break;
                                case "Cvl":
                                    _index = 19;
                                    break;
                                case "Mpf":
                                    _index = 19;
                                    break;
                                case "FGs":
                                    _index = 22;
                                    break;
                                case "Bbr":
                                    _index = 19;
                                    break;
                                case "Strrs":
                                    _index = 19;
                                    break;
                                case "Boba":
                                    _index = 20;
                                    break;
                                default:

                                    break;
                            }
                            selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = _index;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Empties every glass and clears its ProductManager to productID -1 with zero price and XP. It
    /// then empties the juice makers, boba slots and pretzel oven, drops any dragged clone, hides
    /// all customers and clears both customer detail lists.
    /// </summary>
    public void ResetProgress()
    {
        for (int i = 0; i < glass.Length; i++)
        {
            glassShadow[i].SetActive(false);
            glass[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
            glass[i].GetComponent<SpriteRenderer>().sprite = null;
            ProductManager pm = glass[i].GetChild(0).GetComponent<ProductManager>();
            pm.productID = -1;
            pm.productPrice = 0;
            pm.XP = 0;
            pm.spriteName = string.Empty;
            // Entries are removed from the end backwards, so the indices still to be visited stay
            // valid.
            for (int ids = pm.ingredientIDs.Count - 1; ids >= 0; ids--)
            {
                pm.ingredientIDs.RemoveAt(ids);
            }
            pm.ingredientContains = null;
            // The glass tint goes back to opaque white.
            glass[i].transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }

        // Fixed counts of 6 juice makers and 3 boba slots, so those arrays must have at least that
        // many entries.
        for (int i = 0; i < 6; i++)
        {
            JuiceMaker.instance.juiceMakers[i].juiceMakerJuice.SetActive(false);
            JuiceMaker.instance.juiceMakers[i].juiceMakerJuiceEmpty.SetActive(true);
        }
        for (int i = 0; i < 3; i++)
        {
            BobaSteamer.instance.boba[i].SetActive(false);
        }
        // The pretzel oven exists only in some setups, so it is reset only when its instance is
        // present.
        if (PretzelOvenMaker.instance != null)
        {
            for (int i = 0; i < 3; i++)
            {
                PretzelOvenMaker.instance.pretzel[i].SetActive(false);
            }
            PretzelOvenMaker.instance.ResetpretzelOven();
        }
        isItemSelected = false;
        itemSelected = null;
        if (selectedObject != null)
        {
            // The clone gets its pick-time scale back before it is destroyed, as in the glass
            // branch of the drop.
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
        }
        scaleX = 0;
        scaleY = 0;
        doScale = true;
        selectedObject = null;
        // -1 is used as the cleared value for selectedSlab.
        selectedSlab = -1;
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
        }
        // The glass contents are hidden after their data was cleared in the first loop.
        for (int i = 0; i < glass.Length; i++)
        {
            glass[i].GetChild(0).gameObject.SetActive(false);
        }
        DisableAllParticles();
        CustomerHandler.instance.customerDetails.Clear();
        CustomerHandler.instance.customerDetailsForTotal.Clear();
    }

}
