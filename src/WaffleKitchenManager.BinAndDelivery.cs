/*
 * Handles the dustbin, where the dragged object is thrown away for a coin penalty, and enlarges a
 * customer's matching order while an item is dragged toward that customer. HandleDustBin sorts the
 * held object by its name. It charges the price through scoreDeduction and GameManager.coinsLost,
 * counts the discard for achievements, destroys the object and resets the shared drag fields
 * (selectedObject, itemSelected, scaleX/scaleY, doScale). For syrups and ice cream it calls
 * RestIngridientChunkAfterUsed so the picker for the current upgrade level shows again.
 * CheckProductDelivery returns a ScaledDeliveryItems record of what it enlarged and the scale that
 * item started from.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Result of CheckProductDelivery. objTransform stays null and isScaleCustomer stays false unless
/// an order matched the dragged item. originalScale is filled for the checked category even when
/// nothing matched.
/// </summary>
public class ScaledDeliveryItems
{
    public Transform objTransform;
    /// <summary>
    /// True only when a customer order was actually enlarged, so a caller can tell a real match
    /// from the default instance.
    /// </summary>
    public bool isScaleCustomer;
    public float originalScale;
}
public partial class WaffleKitchenManager : MonoBehaviour
{
    /// <summary>
    /// Turns an ingredient item ID back into its picker object. The ID chooses the picker array,
    /// and the current upgrade level of the linked ingredientUpgrade slot chooses the element, so
    /// the version for the current level is the one activated. For example, id 62 with the slot-5
    /// level at 2 activates strawberrySyrupPickerOn_Syrup[2]. IDs other than 58, 62, 63, 64 and 65
    /// do nothing.
    /// </summary>
    public void RestIngridientChunkAfterUsed(int id)
    {
        switch (id)
        {
            case 58: chocolateSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].SetActive(true);
                break;
            case 65: blueberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel].SetActive(true);
                break;
            case 63: mappleSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].SetActive(true);
                break;
            case 62: strawberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].SetActive(true);
                break;
            case 64: icecreamPickerOn_icecream[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// The branches are tested in order with name matching, so the order matters.
    /// "IngredientWaffle" is tested before the broader "Waffle", "Slab" before "Waffle", and the
    /// catch-all "Item" comes last and also needs itemSelected. If selectedObject is null, or no
    /// branch matches, only the achievement checks at the end run.
    /// </summary>
    public void HandleDustBin()
    {
        if (selectedObject != null)
        {
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            // The name must hold the fruit prefix followed by the city's current upgrade level for
            // that fruit, e.g. "Banana_" plus level 1 gives "Banana_1". A fruit object whose name
            // carries a different level skips this branch and is tested against the later ones.
            if (selectedObject.name.Contains("StrawBerry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel) || selectedObject.name.Contains("Banana_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel) || selectedObject.name.Contains("Blackberry_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel))
            {
                // Destroy only takes effect at the end of the frame, so the sprite is cleared here
                // to hide the object at once.
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                // The component ID is always replaced below, because the branch condition
                // guarantees one of the three names matched. The object still needs an
                // IngredientDetails component for this call.
                int tempID = selectedObject.GetComponent<IngredientDetails>().ID;
                if (selectedObject.name.Contains("StrawBerry_")) {
                    tempID = 3;
                }
                else if (selectedObject.name.Contains("Banana_")) {
                    tempID = 2;
                }
                else if (selectedObject.name.Contains("Blackberry_"))
                {
                    tempID = 4;
                }
                // tempID is now an upgrade slot (2 banana, 3 strawberry, 4 blackberry). The
                // penalty is that slot's price at its current level.
                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[tempID];
                // Discarding while holding no coins sets a flag and checks the matching
                // achievement. Every branch below repeats this block before counting the discard.
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                // Per-level discard counter; the discard-10-dishes achievement checks at the end
                // of this method run after it is raised.
                Global.discardDishesIntoDustbinInALevel++;
                // With price {5, 8, 12} and upgradeLevel 1, the text reads "-8" and coinsLost
                // becomes 8. coinsLost is assigned, not added to, so it holds only this discard's
                // price.
                scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                // Plays the penalty animation for the text set just above.
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                // Writes the stored drag scale back onto the object before it is destroyed. scaleX
                // and scaleY are then zeroed and doScale is raised, so the next pick-up starts
                // from cleared values.
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);

                scaleX = 0;
                scaleY = 0;
                doScale = true;
                // Clearing the reference stops a later call from acting on the destroyed object.
                selectedObject = null;
                
            }
            else if (selectedObject.name.Contains("ChocolateSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || selectedObject.name.Contains("StrawberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel) || selectedObject.name.Contains("MapleSyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel) || selectedObject.name.Contains("BlueberrySyrup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel))
            {
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                int tempID = selectedObject.GetComponent<IngredientDetails>().ID;
                // resetIndex keeps the item's own ID (such as 58 or 62), which
                // RestIngridientChunkAfterUsed expects. tempID is turned into the upgrade slot
                // below.
                int resetIndex = tempID;
                if (selectedObject.name.Contains("ChocolateSyrup_"))
                {
                    tempID = 1;
                }
                else if (selectedObject.name.Contains("StrawberrySyrup_"))
                {
                    tempID = 5;
                }
                else if (selectedObject.name.Contains("MapleSyrup_"))
                {
                    tempID = 6;
                }
                else if (selectedObject.name.Contains("BlueberrySyrup_"))
                {
                    tempID = 8;
                }

                // Slots 1, 5, 6 and 8 hold chocolate, strawberry, maple and blueberry syrup; the
                // penalty uses the price at that slot's current level.
                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[tempID];
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                // Uses the saved resetIndex to show the picker again for this syrup at the current
                // upgrade level.
                RestIngridientChunkAfterUsed(resetIndex);

                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
            else if (selectedObject.name.Contains("IngredientWaffle"))
            {
                // A waffle ingredient is priced from its own IngredientDetails.price, not from the
                // upgrade table.
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<IngredientDetails>().price;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<IngredientDetails>().price;
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);
                // storageIngridient may be unset. When set, the BoxCollider on its parent is
                // turned back on, and the reference is cleared below along with shouldMove.
                if(storageIngridient != null)
                {
                    storageIngridient.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
                }

                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                shouldMove = false;
                storageIngridient = null;
            }
            else if (selectedObject.name.Contains("IceCream_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel))
            {
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                // Ice cream uses fixed upgrade slot 7, and its picker is restored with item ID 64,
                // which RestIngridientChunkAfterUsed maps to icecreamPickerOn_icecream.
                int tempID = 7;

                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[tempID];
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);

                // Called after Destroy; the ID is a constant, so it does not depend on the
                // destroyed object.
                RestIngridientChunkAfterUsed(64);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
            else if (selectedObject.name.Equals("Main Beverage"))
            {
                // This branch needs an exact name match, unlike the Contains tests elsewhere. It
                // uses itemSelected without a null check, so a beverage must be selected.
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                // The BeverageManager sits two levels above itemSelected. It is reset with the
                // dispenser's ID, and then the dispenser object and its sprite are shown again.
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
            else if (selectedObject.name.Contains("SpecialItem2"))
            {

                // The SpecialItem2 branch hides itemSelected, where the beverage branch shows it,
                // and resets the SpecialItem2 component on its parent.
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
            else if (selectedObject.name.Contains("Slab"))
            {
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                // A slab is priced from ProductManager.productPrice on the dragged object itself.
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductManager>().productPrice;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductManager>().productPrice;
                // The source product is reset and WaffleSlab is shown again after the dragged slab
                // is destroyed.
                itemSelected.GetComponent<ProductManager>().Reset();
                itemSelected = null;
                isItemSelected = false;
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);

                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                WaffleSlab.SetActive(true);
            }
            else if (selectedObject.name.Contains("Waffle"))
            {
                // Reached only by names holding "Waffle" that did not match "IngredientWaffle" or
                // "Slab" above. The price comes from IngredientDetails.
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<IngredientDetails>().price;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<IngredientDetails>().price;
                // itemSelected is only cleared here. The waffle maker is reset by name instead of
                // through the selected item.
                itemSelected = null;
                isItemSelected = false;
                // The name is copied before Destroy and passed to WaffleMaker.instance.Reset,
                // which identifies the waffle by that name.
                var id = selectedObject.name.ToString();
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy(selectedObject);

                WaffleMaker.instance.Reset(id);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                shouldMove = false;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("VanilaMilkShake"))
            {
                // Milkshake branches destroy the object without writing scaleX/scaleY back first.
                // They still zero those fields and raise doScale.
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected = null;
                isItemSelected = false;
                Destroy(selectedObject);

                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
                
            }
            else if (selectedObject.name.Contains("ChocolateMilkShake_"))
            {
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
                itemSelected = null;
                isItemSelected = false;
                Destroy(selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            }
            else if (selectedObject.name.Contains("Item") && itemSelected != null)
            {
                // The original item on the plate is emptied: sprite removed, object active, every
                // child hidden, and its renderer and the plate's renderer enabled.
                itemSelected.GetComponent<SpriteRenderer>().sprite = null;
                itemSelected.SetActive(true);
                for (int i = 0; i < itemSelected.transform.childCount; i++)
                {
                    itemSelected.transform.GetChild(i).gameObject.SetActive(false);
                }
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;

                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;

                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + itemSelected.GetComponent<ProductManager>().productPrice;

                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = itemSelected.GetComponent<ProductManager>().productPrice;
                // The plate is reset first, then the product data. After that the selection is
                // cleared and the dragged copy destroyed.
                itemSelected.transform.parent.GetComponent<PlateDetails>().ResetPlate();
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
        // Runs on every call, including when nothing was selected or no branch matched, so the
        // counter is checked even without a new discard.
        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }

    //Enables the dustbin collider
    public void EnableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    //Disables the dustbin collider so that it doesn't block the mouse from reaching other objects
    public void DisableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Scales up the customer's order item that matches the item being dragged.
    /// </summary>
    /// <param name="customer">customer object</param>
    /// <param name="item">item being dragged</param>
    private ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
    {
        // A new instance is made on each call, so the result is never null. The null checks below
        // always pass.
        ScaledDeliveryItems scaleDeliveryItem = new ScaledDeliveryItems();

        //Check for any game object other than the default game objects of customer
        if (customer.childCount > CustomerHandler.customerDefaultChildCount)
        {
            //started from last as default at last 
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
            {
                //Only starts checks for game object active
                if (customer.GetChild(i).gameObject.activeSelf)
                {
                    // Children from index customerDefaultChildCount up to the last are checked,
                    // from the last down. With a default count of 3 and 5 children, child 4 is
                    // checked and then child 3. Each active extra child must carry ProductDetails,
                    // whose ID is the ordered product.
                    int order = customer.GetChild(i).GetComponent<ProductDetails>().ID;

                    // A ProductManager item uses scale slot 0 and a bound multiplied by
                    // scaleOnDrag. ProductDetails items use slots 1 to 4 and an added
                    // maxScaledSizeOfDeliveryItem.
                    if (item.GetComponent<ProductManager>())
                    {
                        if(scaleDeliveryItem != null)
                        {
                            // Set whether or not this child matches, so originalScale is filled
                            // even when no order matches.
                            scaleDeliveryItem.originalScale = deliveryItemOrignalScale[0];
                        }

                        if (item.GetComponent<ProductManager>().productID == order)
                        {
                            // With original 0.5 and scaleOnDrag 1.2, a child at 0.5 becomes 0.6
                            // and the upper bound is 0.6. Calling again keeps it at 0.6, because
                            // the clamp stops it growing past the bound.
                            var x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag,
                                 deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                            var y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag,
                                deliveryItemOrignalScale[0], deliveryItemOrignalScale[0] * scaleOnDrag);
                            customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);

                            // The loop does not stop at a match. Every matching child is enlarged,
                            // and the returned transform is the last one checked, which is the one
                            // with the lowest index.
                            scaleDeliveryItem.objTransform = customer.GetChild(i).transform;
                            scaleDeliveryItem.originalScale = deliveryItemOrignalScale[0];
                            scaleDeliveryItem.isScaleCustomer = true;
                        }
                    }
                    else if (item.GetComponent<ProductDetails>())
                        switch (order)
                    {
                        case 368:
                            if (item.GetComponent<ProductDetails>().ID == order)
                            {
                                if (scaleDeliveryItem != null)
                                {
                                    scaleDeliveryItem.originalScale = deliveryItemOrignalScale[1];
                                }
                                // With original 0.4, maxScaledSizeOfDeliveryItem 0.1 and
                                // scaleOnDrag 1.5, the product 0.6 is clamped to 0.5. The growth
                                // is capped by an added amount, not a factor.
                                float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag,
                                 deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag,
                                   deliveryItemOrignalScale[1], deliveryItemOrignalScale[1] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);

                                scaleDeliveryItem.objTransform = customer.GetChild(i).transform;
                                scaleDeliveryItem.originalScale = deliveryItemOrignalScale[1];
                                scaleDeliveryItem.isScaleCustomer = true;
                            }
                            break;
                        case 369:
                            if (item.GetComponent<ProductDetails>().ID == order)
                            {
                                if (scaleDeliveryItem != null)
                                {
                                    scaleDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                }
                                float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag,
                                 deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag,
                                   deliveryItemOrignalScale[2], deliveryItemOrignalScale[2] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);

                                scaleDeliveryItem.objTransform = customer.GetChild(i).transform;
                                scaleDeliveryItem.originalScale = deliveryItemOrignalScale[2];
                                scaleDeliveryItem.isScaleCustomer = true;
                            }
                            break;

                        case 370:
                            if (item.GetComponent<ProductDetails>().ID == order)
                            {
                                if (scaleDeliveryItem != null)
                                {
                                    scaleDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                }
                                float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag,
                                 deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag,
                                   deliveryItemOrignalScale[3], deliveryItemOrignalScale[3] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);

                                scaleDeliveryItem.objTransform = customer.GetChild(i).transform;
                                scaleDeliveryItem.originalScale = deliveryItemOrignalScale[3];
                                scaleDeliveryItem.isScaleCustomer = true;
                            }

                            break;
                        case 371:
                            // Set on every check of order 371, matched or not. Because it is a
                            // field, the 0.12 also applies to later 368 to 370 checks.
                            maxScaledSizeOfDeliveryItem = 0.12f;
                            if (item.GetComponent<ProductDetails>().ID == order)
                            {
                                if (scaleDeliveryItem != null)
                                {
                                    scaleDeliveryItem.originalScale = deliveryItemOrignalScale[4];
                                }
                                float x = Mathf.Clamp(customer.GetChild(i).transform.localScale.x * scaleOnDrag,
                                 deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp(customer.GetChild(i).transform.localScale.y * scaleOnDrag,
                                   deliveryItemOrignalScale[4], deliveryItemOrignalScale[4] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild(i).transform.localScale = new Vector3(x, y, customer.GetChild(i).transform.localScale.z);

                                scaleDeliveryItem.objTransform = customer.GetChild(i).transform;
                                scaleDeliveryItem.originalScale = deliveryItemOrignalScale[4];
                                scaleDeliveryItem.isScaleCustomer = true;
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        // Callers get the record even when nothing matched, so they should test isScaleCustomer or
        // objTransform before using it.
        return scaleDeliveryItem;
    }
}
