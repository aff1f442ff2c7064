/*
 * Handles what happens when the player releases a dragged kitchen object: dropping it on a plate,
 * throwing it in the dustbin, or sending it back along a path. It also sets render order while
 * dragging, runs the coin-collect tutorial trigger, and forwards a few timing checks. Almost every
 * path works on shared fields. selectedObject is the thing being dragged and itemSelected is the
 * plate item or dispenser it came from. scaleX and scaleY hold the scale to restore, and itemPos
 * or destinationPos are the places to send it back to. Each finished drop follows the same order:
 * restore the scale from scaleX/scaleY, zero them, set doScale, then clear selectedObject last,
 * because the earlier steps still read it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using System.Collections.Generic;

public partial class KitchenManager : MonoBehaviour
{
    /// <summary>
    /// Resolves a drop of selectedObject onto plate transform t. It assumes selectedObject is not
    /// null, t has a PlateDetails, and t's first child has a ProductManager, since all three are
    /// read without checks. The ingredient ID goes to SetPlateItems first. The child's matched flag
    /// is read afterwards and picks between the matched branch and the unmatched branch.
    /// </summary>
    private void PutSelectedToTarget1(Transform t)
    {
        // Only objects carrying IngredientDetails are offered to the plate, so other objects go
        // straight to the matched check.
        if (selectedObject.GetComponent<IngredientDetails>())
        {
            t.GetChild(0).GetComponent<ProductManager>().SetPlateItems(selectedObject.GetComponent<IngredientDetails>().ID);
        }

        // If a plate item was being carried, its visuals come back first. A child named "Item" is
        // reactivated and its parent's renderer is shown. Any other object only gets its own
        // renderer re-enabled. The carry flags are then cleared so customer matching stops.
        if (itemSelected != null)
        {
            if (itemSelected.transform.name.Equals("Item"))
            {
                itemSelected.SetActive(true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                itemSelected.GetComponent<SpriteRenderer>().enabled = true;
            }
            itemSelected = null;
            canMatchWithCustomers = false;
            moved = false;
            isItemSelected = false;
        }

        // The matched branch handles cooked pasta coming from a pan, an auto cooker or a storage
        // slot, and destroys any other matched object unless it is burned.
        if (t.GetChild(0).GetComponent<ProductManager>().matched)
        {
            // Both names are rebuilt on every call from the current upgrade levels for
            // Global.cityID, so the comparison follows upgrades. For example, an ingredient level
            // of 2 and an appliance level of 1 build "Ingredient5_Cooked2_1" for the white name.
            string tempCookedName = "Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            string tempCookedWhite = "Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_"
                + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
            if (selectedObject.name.Equals(tempCookedName) || selectedObject.name.Equals(tempCookedWhite))
            {
                // The plate ID decides which pasta it accepts: IDs below 3 take tempCookedName and
                // IDs of 3 or more take tempCookedWhite. For example, plate 4 receiving
                // tempCookedName takes the wrong-place path.
                int temp = t.GetComponent<PlateDetails>().ID;

                // A FryingPanDetails parent means the pasta came from a pan. Any other parent is
                // handled below as an auto cooker or storage slot.
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                {
                    if (selectedObject.name.Equals(tempCookedName))
                    {
                        if (temp < 3)
                        {
                            // The right plate: the pan is reset, and the object is parked at
                            // itemPos with no sprite. It is not destroyed, so it can be reused.
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                            // The scale is restored before scaleX/scaleY are zeroed, because the
                            // new Vector3 reads them. doScale is set afterwards.
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                            SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
                            // During the first pasta order tutorial, the red-sauce hint is swapped
                            // for the ready-to-serve hint, and the drag animation is toggled.
                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourRedSauceHereMsg);
                                OnBoarding.instance.ToggleDragAnimation();
                                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
                            }
                        }
                        else
                        {
                            // The wrong plate: the pan gets its wrong-place reset. Position and
                            // sprite are left alone here, unlike the right-place branch.
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                    }
                    else if (selectedObject.name.Equals(tempCookedWhite))
                    {
                        if (temp >= 3)
                        {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                            SoundManager.instance.PlaySFX(SoundState.SFX_HOT_PLATE);
                            // This step only advances when the tutorial is currently on
                            // pourWhiteSauceHere, so a white pasta dropped at any other time does
                            // not move it.
                            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourWhiteSauceHere)
                            {
                                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourWhiteSauceHere);
                                OnBoarding.instance.ToggleDragAnimation();
                                // With the food warmer unlocked, the tutorial continues to a
                                // second white sauce step and records that part one is done.
                                // Otherwise the white pasta tutorial finishes here.
                                if (Global.isFoodWarmerUnlocked)
                                {
                                    isWhiteSauceOnBoardingPart1Done = true;
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnWhiteSauceAgain);
                                }
                                else
                                {
                                    OnFinishWhitePastaOnBoarding();
                                }
                            }
                        }
                        else
                        {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
                            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                    }
                }
                else
                {
                    // Non-pan source. The same plate-ID rule applies: below 3 for tempCookedName,
                    // 3 and up for tempCookedWhite.
                    if (selectedObject.name.Equals(tempCookedName))
                    {
                        if (temp < 3)
                        {
                            // An AutoCookerManager on the grandparent means an auto cooker slot.
                            // Slot index 0 is passed for tempCookedName and 1 for tempCookedWhite.
                            if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                            {
                                AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(0);
                            }
                            else
                            {
                                // A storage slot is emptied. Its collider is re-enabled, ID goes
                                // to -1 and price to 0, and the object is renamed so later name
                                // checks no longer treat it as pasta. It is then hidden and moved
                                // to itemPos.
                                selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                                selectedObject.GetComponent<IngredientDetails>().ID = -1;
                                selectedObject.GetComponent<IngredientDetails>().price = 0;
                                selectedObject.name = "Cooked Ingredients";
                                selectedObject.SetActive(false);
                                selectedObject.transform.position = itemPos;
                            }
                            // The sprite is cleared in both the auto cooker case and the storage
                            // case.
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                        }
                        else
                        {
                            // On the wrong plate only shouldMove is set, and the source is not
                            // reset. The scale restore and the clearing of selectedObject below
                            // still run.
                            shouldMove = true;
                        }
                    }
                    else if (selectedObject.name.Equals(tempCookedWhite))
                    {
                        if (temp >= 3)
                        {
                            if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                            {
                                AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(1);
                            }
                            else
                            {
                                selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                                selectedObject.GetComponent<IngredientDetails>().ID = -1;
                                selectedObject.GetComponent<IngredientDetails>().price = 0;
                                selectedObject.name = "Cooked Ingredients";
                                selectedObject.SetActive(false);
                                selectedObject.transform.position = itemPos;
                            }
                            selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                        }
                        else
                        {
                            shouldMove = true;
                        }
                    }
                    // This runs for every non-pan outcome, including a wrong plate, so the drag
                    // always ends here.
                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                }
            }
            else
            {
                // A matched object that is not cooked pasta is destroyed, unless its name is one
                // of the two burned names. A burned object is left untouched in this branch and
                // selectedObject stays set.
                string tempBurnedName = "Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
                string tempBurnedWhite = "Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_"
                    + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel; ;
                if (!selectedObject.name.Equals(tempBurnedName) && !selectedObject.name.Equals(tempBurnedWhite))
                {
                    selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                    Destroy(selectedObject);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                }
            }
            // matched is reset so the next drop onto this plate starts from false.
            t.GetChild(0).GetComponent<ProductManager>().matched = false;
        }
        else
        {
            // Unmatched: burned pasta is sent back to itemPos with its scale restored. Anything
            // else is handed to resetSelected1.
            if (selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || 
                selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_"
                                           + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel))
            {
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                selectedObject.transform.position = itemPos;
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                // During the first burned pasta tutorial, the dustbin hint is hidden and the
                // burned-sauce message is shown.
                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
                {
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
                }
            }
            else
            {
                resetSelected1();
            }
        }
    }

    /// <summary>
    /// Raises the dragged object above the scene while it is dragged. The object itself gets order
    /// 10 and its layers sit just above it. For a ProductManager object, each child's order comes
    /// from its IngredientDetails ID: 0 and 4 get 11, 1 and 5 get 12, 2 and 6 get 13, and 3 gets
    /// 14. For example, a child with ID 5 is drawn at 12. IDs outside 0–6 keep their order. Every
    /// child must carry IngredientDetails, because its ID is read without a check.
    /// </summary>
    private void ChangeSortingOrder()
    {
        if (selectedObject.GetComponent<ProductManager>() && selectedObject.GetComponent<SpriteRenderer>())
        {
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
            for (int i = 0; i < selectedObject.transform.childCount; i++)
            {
                switch (selectedObject.transform.GetChild(i).GetComponent<IngredientDetails>().ID)
                {
                    case 0:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 11;
                        break;
                    case 1:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 12;
                        break;
                    case 2:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
                        break;
                    case 3:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 14;
                        break;
                    case 4:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 11;
                        break;
                    case 5:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 12;
                        break;
                    case 6:
                        selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 13;
                        break;
                }
            }
        }
        else if (selectedObject.GetComponent<SpriteRenderer>())
        {
            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
            if (selectedObject.transform.Find("RedSauce") != null)
            {
                selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 11;
            }
            else if (selectedObject.transform.Find("WhiteSauce") != null)
            {
                selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 11;
            }
            else if (selectedObject.transform.Find("Sauce") != null)
            {
                selectedObject.transform.Find("Sauce").GetComponent<SpriteRenderer>().sortingOrder = 11;
            }
        }
    }

    /// <summary>
    /// Discards selectedObject into the dustbin. It sorts the object by name, and the first
    /// matching branch wins. Each discard counts toward the per-level discard total, shows a
    /// "-price" deduction animation, and sets GameManager.coinsLost to that price. When no coins
    /// have been collected yet, it also flags the zero-coins discard achievement. The achievement
    /// checks at the end run even when selectedObject is null.
    /// </summary>
    public void HandleDustBin()
    {
        if (selectedObject != null)
        {
            // wrongDelivery is cleared and the dump sound plays before the object is classified.
            wrongDelivery = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
            // The four pasta names are built from the current upgrade levels, in the same way as
            // in PutSelectedToTarget1.
            string tempCookedName = "Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            string tempBurntName = "Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            string tempCookedWhite = "Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_"
                + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
            string tempBurntWhite = "Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_"
                + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
            // The exact-name match admits only pasta. The Contains checks inside then pick which
            // ingredient's price applies, red (slot 1) or white (slot 5).
            if (selectedObject.name.Equals(tempCookedName) || selectedObject.name.Equals(tempBurntName) 
                || selectedObject.name.Equals(tempCookedWhite) || selectedObject.name.Equals(tempBurntWhite))
            {
                if (selectedObject.name.Contains(tempCookedName) || selectedObject.name.Contains(tempBurntName))
                {
                    // coinsLost is assigned rather than added, using the price at the current
                    // upgrade level. For example, upgradeLevel 1 with prices {10, 15, 20} shows
                    // "-15" and sets coinsLost to 15.
                    if(GameManager.coinsCollected <= 0)
                    {
                        Global.isDishDumpInDustbinWhileEarningZero = true;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                    }
                    Global.discardDishesIntoDustbinInALevel++;
                    IngredientUpgrade temp = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                    scoreDeduction.text = "-" + temp.price[temp.upgradeLevel];
                    scoreDeductionAnimator.SetTrigger("DeductTrigger");
                    GameManager.coinsLost = temp.price[temp.upgradeLevel];
                }
                else if (selectedObject.name.Contains(tempCookedWhite) || selectedObject.name.Contains(tempBurntWhite))
                {
                    if (GameManager.coinsCollected <= 0)
                    {
                        Global.isDishDumpInDustbinWhileEarningZero = true;
                        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                    }
                    Global.discardDishesIntoDustbinInALevel++;
                    IngredientUpgrade temp = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5];
                    scoreDeduction.text = "-" + temp.price[temp.upgradeLevel];
                    scoreDeductionAnimator.SetTrigger("DeductTrigger");
                    GameManager.coinsLost = temp.price[temp.upgradeLevel];
                }

                // The source is reset. A pan gets its right-place reset. A parent whose name
                // contains "Storage" has its slot emptied in the same way as the plate path does.
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                {
                    selectedObject.transform.position = itemPos;
                    selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                }
                else if (selectedObject.transform.parent != null && selectedObject.transform.parent.name.Contains("Storage"))
                {
                    selectedObject.transform.position = itemPos;
                    selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                    selectedObject.transform.parent.GetComponent<BoxCollider>().enabled = true;
                    selectedObject.GetComponent<IngredientDetails>().ID = -1;
                    selectedObject.GetComponent<IngredientDetails>().price = 0;
                    selectedObject.name = "Cooked Ingredients";
                    selectedObject.SetActive(false);
                }

                // Auto cooker slots are only reset when the auto cooker is enabled for pasta. Slot
                // 0 is used for the red name and slot 1 for the white.
                if (Global.isAutoCookerEnabledForPasta)
                {
                    if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>())
                    {
                        if (selectedObject.name.Contains(tempCookedName))
                        {
                            AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(0);
                        }
                        if (selectedObject.name.Contains(tempCookedWhite))
                        {
                            AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(1);
                        }
                    }
                }

                // Shared cleanup for every pasta discard. The object is not destroyed, because it
                // belongs to its pan or slot.
                selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                // Discarding during the first burned pasta tutorial ends it. The flags are
                // cleared, the timer is re-enabled, and CustomerHandler.startTime is pushed
                // forward by the paused time. For example, a tutorial that began at Time.time 40
                // and ends at 52 shifts startTime by 12 seconds.
                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
                {
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);

                    // End Of First Burnt Pasta on-boarding in Pasta
                    Global.isBurnedPastaOnBoardingDone = true;
                    OnBoarding.instance.disableTimer = false;
                    OnBoarding.instance.burnedPastaFirstTime = false;
                    OnBoarding.instance.onBoardingPlaying = false;
                    CustomerHandler.instance.startTime += Time.time - OnBoarding.instance.timeBeforeOnBoarding;
                    // The analytics event is sent only once, guarded by a saved global flag.
                    if (!Global.IsFTUENonLinear_SauceBurntCompleted)
                    {
                        Global.IsFTUENonLinear_SauceBurntCompleted = true;
                        AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_nonLinear_sauce_burnt_completed);
                    }
                    // End Of First Burnt Pasta on-boarding in Pasta 
                }
            }
            else if (selectedObject.name.Contains("Ingredient2_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel)
                || selectedObject.name.Contains("Ingredient3_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel)
                || selectedObject.name.Contains("Ingredient6_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel))
            {
                // Raw ingredients match "IngredientN_" plus the level for slots 2, 3 and 6. The
                // price is then looked up by the object's IngredientDetails ID, not by which name
                // matched. The object is destroyed.
                selectedObject.GetComponent<SpriteRenderer>().sprite = null;
                int temp = selectedObject.GetComponent<IngredientDetails>().ID;
                IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[temp];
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
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
            else if (selectedObject.name.Equals("Main Beverage"))
            {
                // The main beverage uses its ProductDetails price. It assumes itemSelected is the
                // dispenser carrying a BeverageDispenser, with a BeverageManager on its
                // grandparent. That dispenser is reset by its ID and shown again.
                if(GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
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
                // Both side beverages follow the main beverage pattern, but through
                // IcedTeaDispencer and an IcedTea component on the grandparent.
                if (GameManager.coinsCollected <= 0)
                {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails>().price;
                scoreDeductionAnimator.SetTrigger("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails>().price;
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
                // Appetizers hide itemSelected, reset the PotatoWedgesManager on its grandparent,
                // and show the parent's renderer instead of the item's own.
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
                // SpecialItem1 must be tested before the generic "Item" branch, because its name
                // also contains "Item". Here the SpecialItem1 component on the parent is reset,
                // and itemSelected is deactivated with its renderer flag set back on.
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
                // This mirrors SpecialItem1 for the SpecialItem2 component. It too must come
                // before the "Item" check.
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
                // A plate item that was dragged: the plate container's renderer is shown and the
                // item's own renderer is hidden. The price comes from the item's ProductManager,
                // and the plate and product are reset before the dragged copy is destroyed.
                itemSelected.SetActive(true);
                itemSelected.GetComponent<SpriteRenderer>().enabled = false;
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

        // These achievement checks run after every call, whether or not anything was discarded.
        CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }

    /// <summary>
    /// Starts the collect-all-coins tutorial once, when exactly three coins are both placed
    /// (placeID not -1) and active. For example, four placed active coins give 4, which is not 3,
    /// so nothing happens. When it fires, the tutorial is marked as playing, its timer is disabled,
    /// and the start time is recorded, so startTime can later be shifted by the paused duration.
    /// </summary>
    private void CheckAllCoinsCollected()
    {
        if (!Global.isCollectAllCoinsOnBoardingDone)
        {
            int temp = 0;
            for (int i = 0; i < CustomerSpawnHandler.instance.coinObj.Length; i++)
            {
                if (CustomerSpawnHandler.instance.coinObj[i].GetComponent<CoinValue>().placeID != -1 && CustomerSpawnHandler.instance.coinObj[i].gameObject.activeSelf)
                {
                    temp++;
                }
            }
            if (temp == 3 && !Global.isCollectAllCoinsOnBoardingDone)
            {
                StartCoroutine(DelayCoinCollect());
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
            }
        }   
    }

    /// <summary>
    /// The delayed tutorial display starts first. After 0.25 seconds of scaled time, Time.timeScale
    /// is set to 0, which freezes scaled-time gameplay.
    /// </summary>
    IEnumerator DelayCoinCollect()
    {
        StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1f));
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Slides selectedObject back toward destinationPos at Global.traverseBackSpeed units per
    /// second, one step per frame. For example, a speed of 20 at a deltaTime of 0.016 moves it 0.32
    /// units per frame. It stops within 0.5 units of the target rather than landing exactly on it,
    /// then calls OnMouseUpCustom1 to finish the drop there. A null selectedObject at the start
    /// makes it do nothing.
    /// </summary>
    private IEnumerator TraverseBack()
    {
        if (selectedObject != null)
        {
            while (Vector2.Distance(selectedObject.transform.position, destinationPos) > 0.5f)
            {
                selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame();
            }

            OnMouseUpCustom1();
        }
    }

    /// <summary>
    /// Forwards the three-second coffee serving check to MissionSystemManager.
    /// </summary>
    void ChecknoOfCoffeeServedIn3Seconds()
    {
        MissionSystemManager.instance.ChecknoOfCoffeeServedIn3Seconds();
    }
    /// <summary>
    /// Forwards the five-second coffee serving check to MissionSystemManager.
    /// </summary>
    void CheckNoOfCoffeeServedIn5Seconds()
    {
        MissionSystemManager.instance.ChecknoOfCoffeeServedIn5Seconds();
    }

    /// <summary>
    /// Forwards the three-second customer serving check to CustomAchievementsManager.
    /// </summary>
    void CheckNoOfCustomerServedIn3Secs()
    {
        CustomAchievementsManager.instance.CheckCustomerServedIn3Sec();
    }
}
