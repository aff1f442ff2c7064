/*
 * Handles paying gems for a full refill of two special cake items, refreshing the upgrade-menu
 * availability indicators, and the back, next and store buttons of the upgrade menu. Each refill
 * looks up its price from the current city's product upgrade level. If the gem balance is too low,
 * it shows a popup and leaves a store id that OnStoreClick later forwards to the store. Otherwise
 * it fills the count, deducts gems, fills Global analytics fields, sends two events, and ends by
 * refreshing the menu through UpdateUpgradeItems. State is shared through Global, UpgradeManager
 * and the singleton instances of other menus.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState
{
    #region special Items

    /// <summary>
    /// Refills the Alpine black forest cake to its maximum, priced by the upgrade level of product
    /// slot 2 in the current city; for example, at upgrade level 1 the cost is
    /// refillCostBlackForestCake[1], so that array needs an entry for every reachable level.
    /// </summary>
    public void RefillBlackForestCake()
    {

        // Does nothing at all, not even a sound, while onboarding plays or when the count is
        // already at the maximum.
        if (!OnBoarding.instance.onBoardingPlaying && Global.AlpineBlackForestCakeCount < UpgradeManager.maxBlackForestCake) 
        {
            // Not-enough-gems path: the balance is left unchanged and nothing is refilled.
            if (GameManager.TG < UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel]) 
            {
                if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                {
                    // Inside gameplay the game is frozen and effects muted so the popup sits over
                    // a paused level; outside gameplay only the popup appears.
                    Time.timeScale = 0;
                    SoundManager.instance.MuteAllSFXFromList(true);

                }
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true);

                // The store id set here is the value OnStoreClick later passes to
                // OnClickChooseInApp, and ctaSource keeps the product name with a trailing
                // underscore.
                CitySelectionState.instance.storeID = 1;
                Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";

                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);

                return;
            }


            // Hides the refill button held by the InGameState component on this same GameObject.
            if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
            {
                GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
            }

            // The count is set straight to the maximum, so a partly used stock costs the same as
            // an empty one.
            Global.AlpineBlackForestCakeCount = UpgradeManager.maxBlackForestCake; 

            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                SpecialItem2.instance.Fill();
            }
            // Becomes true on the first paid refill and is never cleared here.
            if (!refilledOnceBlackForestCake)
            {
                refilledOnceBlackForestCake = true;
            }
            // Gems are deducted only after the count and the in-game item have been filled; the
            // price is looked up again from the same upgrade level.
            GameManager.TG -= UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

            // These Global fields are filled before the two analytics events below are sent, and
            // the same price is written both as text and as a number.
            Global.sinkType = "Special Item Purchase During Gameplay";
            Global.gcSunk = "0";
            Global.pcSunk = UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
            Global.pcSunkDouble = UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
            Global.gcSunkDouble = 0;
            Global.upgradeName = "Loc13_BlackForestCake";
            Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);
            Global.totalGemsSpent += UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

            InGameState.instance.refillPopup.SetActive(false);
            
            // Refresh order after a purchase: achievements, the dust bin collider, the treasury
            // display, the success sound, locked items, then the upgrade list and its indicators.
            CheckAchievement();

            EnableDustBinCollider();

            MainMenuState.instance.UpdateTreasury();
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
            CheckLockedItems();

            UpdateUpgradeItems();

        }
    }

    /// <summary>
    /// Same flow as RefillBlackForestCake, but for the Tapas tres leches cake: product slot 4, its
    /// own cost table and maximum, and it also hides refillSpecialItem2.
    /// </summary>
    public void RefillTresLechesCake()
    {
        if (!OnBoarding.instance.onBoardingPlaying && Global.TapasTresLechesCakeCount < UpgradeManager.maxTresLechesCake)
        {
            if (GameManager.TG < UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel])
            {
                if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                {
                    Time.timeScale = 0;
                    SoundManager.instance.MuteAllSFXFromList(true);
                 }
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true);

                CitySelectionState.instance.storeID = 1;
                Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].productName + "_";

                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);

                return;
            }

            if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
            {
                GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
            }

            Global.TapasTresLechesCakeCount = UpgradeManager.maxTresLechesCake;

            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
            {
                SpecialItem2.instance.Fill();
            }
            if (!refilledOnceTresLechesCake)
            {
                refilledOnceTresLechesCake = true;
            }
            GameManager.TG -= UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel];

            Global.sinkType = "Special Item Purchase During Gameplay";
            Global.gcSunk = "0";
            Global.pcSunk = UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel].ToString();
            Global.pcSunkDouble = UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel];
            Global.gcSunkDouble = 0;
            Global.upgradeName = "Loc14_TresLechesCake";
            Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);
            Global.totalGemsSpent += UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel];

            InGameState.instance.refillPopup.SetActive(false);

            CheckAchievement();

            EnableDustBinCollider();

            MainMenuState.instance.UpdateTreasury();
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
            CheckLockedItems();

            UpdateUpgradeItems();

        }
    }

    #endregion

    /// <summary>
    /// Both counters are zeroed before the three UI updates run; the indicators below then read
    /// whatever values those calls leave in them.
    /// </summary>
    public void UpdateUpgradeItems()
    {
        availableIngredients = availableKitchenItems = 0;
        UpdateApplianceUI();
        UpdateIngredientsUI();
        UpdateProductsUI();

        UpgradeManager.CalculateUpgradeAffected();

        // Indicator 1 reflects the ingredient count and indicator 0 the kitchen item count; each
        // is shown exactly when its count is not zero.
        if (availableIngredients == 0)
        {
            availabilityIndicators.indicators[1].SetActive(false);
        }
        else
        {
            availabilityIndicators.indicators[1].SetActive(true);
        }

        if (availableKitchenItems == 0)
        {
            availabilityIndicators.indicators[0].SetActive(false);
        }
        else
        {
            availabilityIndicators.indicators[0].SetActive(true);
        }

        // Indicators from index 2 onward are only touched when the upgrade menu is not the current
        // state, and they all share the combined count.
        if (MenuSystem.instance.CurrentStateID != StateID.UpgradeMenuState)
        {
            if (availabilityIndicators.indicators.Length > 2)
            {
                // For example, 0 kitchen items plus 3 ingredients gives a total of 3, so every
                // extra indicator is shown and its last child's Text is set to "!".
                int total = availableKitchenItems + availableIngredients;
                for (int i = 2; i < availabilityIndicators.indicators.Length; i++)
                {
                    if (total == 0)
                    {
                        availabilityIndicators.indicators[i].SetActive(false);
                    }
                    else
                    {
                        availabilityIndicators.indicators[i].SetActive(true);
                        availabilityIndicators.indicators[i].transform.GetChild(availabilityIndicators.indicators[i].transform.childCount - 1).GetComponent<Text>().text = "!";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Ignored silently during onboarding; during a level-up it only plays the disabled sound.
    /// Otherwise it closes and clears any open notification or text popup before going to backID.
    /// </summary>
    public void OnClickBackButton()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.isPlayerLevelUp)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }
            if (MainMenuState.instance.notificationPopUp.activeInHierarchy)
            {
                MainMenuState.instance.notificationPopUp.SetActive(false);
                // The texts are emptied so a closed popup does not show stale content the next
                // time it opens.
                MainMenuState.instance.notificationText.text = string.Empty;
                MainMenuState.instance.notificationTitleText.text = string.Empty;
            }

            if (MainMenuState.instance.textPopUp.activeInHierarchy)
            {
                MainMenuState.instance.textPopUp.SetActive(false);
                MainMenuState.instance.popupText.text = string.Empty;
            }
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

            MenuSystem.instance.changeState(backID);
        }
    }

    /// <summary>
    /// Follows the same guards and popup cleanup as OnClickBackButton, then places the teleport
    /// effect before switching to level selection.
    /// </summary>
    public void OnClickNextButton()
    {
        if (!OnBoarding.instance.onBoardingPlaying)                      
        {
            if (Global.isPlayerLevelUp)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }
            if (MainMenuState.instance.notificationPopUp.activeInHierarchy)
            {
                MainMenuState.instance.notificationPopUp.SetActive(false);
                MainMenuState.instance.notificationText.text = string.Empty;
                MainMenuState.instance.notificationTitleText.text = string.Empty;
            }

            if (MainMenuState.instance.textPopUp.activeInHierarchy)
            {
                MainMenuState.instance.textPopUp.SetActive(false);
                MainMenuState.instance.popupText.text = string.Empty;
            }

            if (Global.isChallengeEnabled[Global.cityID] && Global.isChallangeUnlocked[Global.cityID])
            {
                // When the city's challenge is both enabled and unlocked, it takes priority, and
                // the effect sits 26 units above the truck of the current challenge level.
                levelSelectionScript.teleportEffect.transform.localPosition = new Vector2(levelSelectionScript.challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, levelSelectionScript.challengeLevelDetails[Global.challangeCurrentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26);
            }
            else if ((Global.cityID == 14 && CitySelectionState.levelCompleted != 30) || (Global.cityID != 14 && CitySelectionState.levelCompleted != Global.totalLevelsPerCity[Global.cityID]))
            {
                // Reached only while the city still has levels left: city 14 compares against a
                // fixed 30, other cities against totalLevelsPerCity. Once every level is done, the
                // effect keeps its previous position.
                levelSelectionScript.teleportEffect.transform.localPosition = new Vector2(levelSelectionScript.levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.x, levelSelectionScript.levelDetails[Global.currentLevelNo[Global.cityID]].truckObj.transform.localPosition.y + 26);
            }

            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);

            MenuSystem.instance.changeState(StateID.LevelSelectionState);
        }
    }

    /// <summary>
    /// Unlike the back and next buttons, this has no onboarding check; only a level-up blocks it.
    /// </summary>
    public void OnStoreClick()
    {
        if (Global.isPlayerLevelUp)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
            return;
        }

        // Opens the store state first, then raises the not-enough-currency flag, and then selects
        // the tab using the store id left by a failed refill.
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickStoreState();
        MainMenuState.instance.isNotEnoughCurrencyPitch = true;
        MenuSystem.instance.GetComponent<StoreMenuState>().OnClickChooseInApp(CitySelectionState.instance.storeID);
        storeOkButton.SetActive(false);
    }

    /// <summary>
    /// Restores both grids to their saved positions, reorders items by priority, then sets the auto
    /// cooker UI for the current city.
    /// </summary>
    private void ResetScrollArea()
    {
        appliancesGrid.localPosition = appliancesGridPos;
        ingredientsGrid.localPosition = ingredientsGridPos;

        ResetGrid();
        SetSequence();
        // Cities without a case here (for example 1, 3, 4, 8 and 11) get no SetUIForAutoCooker
        // call at all.
        switch (Global.cityID)
        {
            case 0:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForPasta);
                break;
            case 2:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForMaxicon);
                break;
            case 5:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForAsian);
                break;
            case 6:
                SetUIForAutoCooker(Global.isAutoOvenEnabledForBBQ);
                break;
            case 7:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForBreakfast);
                break;
            case 9:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForIceCream);
                break;
            case 10:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForBubbleTea);
                break;
            case 12:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForAlpine);
                break;
            case 13:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForTapas);
                break;
            case 14:
                SetUIForAutoCooker(Global.isAutoCookerEnabledForSpaceStreet);
                break;
        }
    }

    /// <summary>
    /// Orders items only from element 0 of each details array. Each SetSiblingIndex call moves one
    /// item and shifts its siblings, so the final order depends on the loop order as well as on the
    /// priority values.
    /// </summary>
    private void SetSequence()
    {
        for (int i = 0; i < kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Length; i++)
        {
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemTransform.SetSiblingIndex(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].priority);
        }
        for (int i = 0; i < ingredientUpgradeDetails[0].upgradeDetailsForIngredients.Length; i++)
        {
            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemTransform.SetSiblingIndex(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].priority);
        }
        for (int i = 0; i < productUpgradeDetails[0].upgradeDetailsForProduct.Length; i++)
        {
            productUpgradeDetails[0].upgradeDetailsForProduct[i].itemTransform.SetSiblingIndex(productUpgradeDetails[0].upgradeDetailsForProduct[i].priority);
        }
    }

    /// <summary>
    /// Counts every upgrade over the whole game. When the total reaches exactly 2, it sends the
    /// second-upgrade event once and guards it with a flag; for example, going from 1 to 2 sends
    /// it, and going from 2 to 3 does not.
    /// </summary>
    private void CalculateTotalUpgradesNumber()
    {
        Global.NumberOfUpgardesDoneThroughoutTheGame++;
        if (Global.NumberOfUpgardesDoneThroughoutTheGame == 2 && !Global.IsFTUE026_SecondUpgradeDone)
        {
            Global.IsFTUE026_SecondUpgradeDone = true;
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l1_second_upgrade_done);
        }
    }
}
