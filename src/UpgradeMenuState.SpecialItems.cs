/*
 * Sells and refills each city's special menu item, always branching on Global.cityID.
 * UnlockSpecialItems takes a slot index and may remap it for some cities. It reads the price from
 * UpgradeManager's per-city upgrade table, takes it from GameManager.TG and sets that city's
 * unlock flag and item count. It then fills the analytics sink fields and refreshes the upgrade
 * list. RefillSpecialItem2 is the in-game refill entry: city 0 is handled inline and cities 1 to
 * 14 go to per-item Refill methods that share one shape. EnableRefillPopupForSpecialItem2 opens
 * the refill popup and disables the dust-bin collider, and only a successful refill turns the
 * collider back on through EnableDustBinCollider.
 */
using UnityEngine;

public partial class UpgradeMenuState : MenuState
{
    /// <summary>
    /// itemIndex is a slot in the city's productUpgrade table. It picks the price and, through the
    /// outer switch below, which unlock flag is set. The purchase either completes fully or, when
    /// GameManager.TG is below the price, changes no state and only shows the not-enough popup.
    /// </summary>
    public void UnlockSpecialItems(int itemIndex)
    {
        // In city 1 slot 5 is treated as slot 2 for both the price lookup and the unlock switch.
        // For example, cityID 1 with itemIndex 5 becomes 2, reads productUpgrade[2] for the price,
        // and lands in case 2 / city 1, which is the chocolate truffle.
        if (Global.cityID == 1 && itemIndex == 5)
        {
            itemIndex = 2;
        }

        // The table lookup runs before any balance check or deduction, so a bad city or slot index
        // stops the method before anything is charged.
        ProductUpgrade product = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[itemIndex];
        // City 6 always takes its price from slot 0 but leaves itemIndex unchanged. The switch
        // therefore still uses the caller's index: cityID 6 with itemIndex 2 is priced from slot 0
        // and unlocks through case 2 / city 6.
        if (Global.cityID == 6)
        {

            product = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0];
        }
        // The unlock price is always the first entry of upgradeCostGolds, whatever the item's
        // upgrade level.
        int price = product.upgradeCostGolds[0];

        // An equal balance is enough: with TG 50 and price 50 the purchase goes through and leaves
        // TG at 0.
        if (GameManager.TG >= price)
        {
            GameManager.TG -= price;
            Global.totalGemsSpent += price;
            // CheckAchievement runs after totalGemsSpent has been raised, so it sees the total
            // that includes this purchase.
            CheckAchievement();

            // An unlock is logged with sink type "Ingredient Upgrade" and the whole price in the
            // pc fields, while the gc fields are zero. These fields are filled here, and
            // upgradeName and itemCurrentUpgradeLevel below, before the currency_sunk event is
            // sent near the end.
            Global.sinkType = "Ingredient Upgrade";
            Global.gcSunk = "0";
            Global.pcSunk = price.ToString();
            Global.gcSunkDouble = 0f;
            Global.pcSunkDouble = price;

            // The treasury display is refreshed only after the deduction, so it shows the new
            // balance.
            MainMenuState.instance.UpdateTreasury();

            SoundManager.instance.purchasePitch = false;
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS); // Play item purchase sound

            // The second remap runs after the price lookup. City 7 slot 0 is therefore priced from
            // productUpgrade[0] but unlocks through case 2 / city 7, the Danish pastry.
            if (Global.cityID == 7 && itemIndex == 0)
            {
                itemIndex = 2;
            }

            // The outer switch picks the slot and the inner switch picks the city. A slot/city
            // pair with no case still has the price deducted and runs the logging and refresh
            // steps after the switch, but sets no unlock flag, count or upgradeName.
            switch (itemIndex)
            {
                case 2:
                    switch (Global.cityID)
                    {
                        case 1:
                            // Each unlock sets its flag to 1 and its count to the item's maximum,
                            // so a newly bought item starts full. It also adds one to
                            // totalNumberOfItemsUnlocked.
                            Global.ChocolateTruffleUnlocked = 1;
                            Global.ChocolateTruffleCount = UpgradeManager.maxCountChoclateTruffle;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc2_ChocolateTruffle";
                            break;
                        case 2:
                            Global.ChurrosUnlocked = 1;
                            Global.ChurrosCount = UpgradeManager.maxCountChurros;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc3_Churros";
                            break;
                        case 3:
                            Global.DonutUnlocked = 1;
                            Global.DonutCount = UpgradeManager.maxCountDonuts;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc4_Donut";
                            break;
                        case 4:
                            Global.CookiesUnlocked = 1;
                            Global.CookiesCount = UpgradeManager.maxCountCookies;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc5_Cookies";
                            break;
                        case 5:
                            Global.AsianPuddingUnlocked = 1;
                            Global.AsianPuddingCount = UpgradeManager.maxCountPudding;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc6_AsianPudding";
                            break;
                        case 6:
                            Global.BBQKeyLimePieUnlock = 1;
                            Global.BBQKeyLimePieCount = UpgradeManager.maxCountKeyLime;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc7_BBQKeyLimePie";
                            break;
                        case 7:
                            Global.BreakfastDanishPastryUnlock = 1;
                            Global.BreakfastDanishPastryCount = UpgradeManager.maxCountDanishPastry;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc8_DanishPastry";
                            break;
                        // Cities 8, 9, 10 and 13 do nothing under slot 2; their items unlock
                        // through slots 3, 5 and 4 below.
                        case 8:
                            break;
                        case 9:
                            break;
                        case 10:
                            break;
                        case 11:
                            Global.FishAndChipsCherryTratUnlock = 1;
                            Global.FishAndChipsCherryTratCount = UpgradeManager.maxCountCherryTrat;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc12_CherryTart";
                            break;
                        case 12:
                            Global.AlpineBlackForestCakeUnlocked = 1;
                            Global.AlpineBlackForestCakeCount = UpgradeManager.maxBlackForestCake;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc13_BlackForestCake";
                            break;
                        case 13:
                            break;
                        case 14:
                            Global.TessaractChurrosUnlocked = 1;
                            Global.TessaractChurrosCount = UpgradeManager.maxTessaractChurros;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc15_TessaractChurros";
                            break;
                    }
                    break;

                // Slot 3 unlocks items only for cities 8 and 9.
                case 3:
                    switch (Global.cityID)
                    {
                        case 8:
                            Global.CupCakeUnlocked = 1;
                            Global.CupCakeCount = UpgradeManager.maxCountCupcake;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc9_Cupcake";
                            break;
                        case 9:
                            Global.CakePopUnlock = 1;
                            Global.CakePopCount = UpgradeManager.maxCountCakePop;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc10_CakePop";
                            break;
                    }
                    break;

                // Slot 4 covers city 0's first special item and city 13's cake.
                case 4:
                    switch (Global.cityID)
                    {
                        case 0:
                            // Unlike the other unlocks, special item 1 in city 0 gets no count set
                            // here, only the flag and the unlocked-items total.
                            Global.IsSpecialItem_1_Unlocked = 1;
                            Global.totalNumberOfItemsUnlocked += 1;
                            // The onboarding is shown only the first time; which panel is shown
                            // depends on whether the other special item's onboarding has already
                            // finished.
                            if (!Global.isBruschettaOnBoardingDone)
                            {
                                OnBoarding.instance.onBoardingPlaying = true;
                                if (Global.isCheeseCakeOnBoardingDone)
                                {
                                    // If the cheesecake onboarding has already run, the shorter
                                    // "once" panel is shown; otherwise the full "you can serve"
                                    // panel.
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.onceBruschettaMsgUI);
                                }
                                else
                                {
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.youCanServeBruschettaUI);
                                }
                            }
                            // Both city 0 special items are logged under the same upgradeName, so
                            // the analytics fields do not tell slot 4 from slot 5 apart.
                            Global.upgradeName = "Loc1_CheeseCake";
                            break;
                        case 13:
                            Global.IsTapasTresLechesCakeUnlock = 1;
                            Global.TapasTresLechesCakeCount = UpgradeManager.maxTresLechesCake;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc14_TresLechesCake";
                            break;
                    }
                    break;

                // Slot 5 covers city 0's second special item and city 10's fortune cookies.
                case 5:
                    switch (Global.cityID)
                    {
                        case 0:
                            Global.IsSpecialItem_2_Unlocked = 1;
                            // The SI_2 count is set to UpgradeManager.maxSI2, the same limit that
                            // RefillSpecialItem2 tests and refills to.
                            Global.SI_2_Count = UpgradeManager.maxSI2;
                            Global.totalNumberOfItemsUnlocked += 1;
                            // This mirrors the slot 4 block with the roles swapped: a finished
                            // bruschetta onboarding selects the "once" cheesecake panel.
                            if (!Global.isCheeseCakeOnBoardingDone)
                            {
                                OnBoarding.instance.onBoardingPlaying = true;
                                if (Global.isBruschettaOnBoardingDone)
                                {
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.onceCheeseCakeMsgUI);
                                }
                                else
                                {
                                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.youCanServeCheeseCakeUI);
                                }
                            }
                            Global.upgradeName = "Loc1_CheeseCake";
                            break;
                        case 10:
                            Global.BubbleTeaFortuneCookiesUnlock = 1;
                            Global.BubbleTeaFortuneCookiesCount = UpgradeManager.maxCountFortuneCookie;
                            Global.totalNumberOfItemsUnlocked += 1;
                            Global.upgradeName = "Loc11_FortuneCookies";
                            break;
                    }
                    break;
            }

            // A fresh unlock is always logged at upgrade level 0. The refill paths log the item's
            // current upgradeLevel instead.
            Global.itemCurrentUpgradeLevel = 0;
            // currency_sunk is sent after the switch has set upgradeName, so an unlock that
            // matched a case is logged under its item name.
            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
            // CheckLockedItems runs before UpdateUpgradeItems, so the refreshed list reflects the
            // flag just set.
            CheckLockedItems();
            UpdateUpgradeItems();
        }
        else
        {
            // When funds are short nothing is charged or unlocked. storeID is set to 1 next to the
            // not-enough popup, and unlike the refill paths the game's time scale is left alone.
            MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
            CitySelectionState.instance.storeID = 1;
            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE); // Play disable tap sound effect
        }
    }

    /// <summary>
    /// Runs the refill for the current city. City 0 is handled inline and cities 1 to 14 call their
    /// own Refill method. A refill only happens while the item is below its maximum, and it tops
    /// the count back up to that maximum.
    /// </summary>
    public void RefillSpecialItem2()
    {
        switch (Global.cityID)
        {
            case 0:
                // City 0 allows a refill while the ranOutOfCheeseCakes onboarding is on screen, so
                // that onboarding can be completed by refilling. Any other onboarding blocks the
                // refill, and the per-item methods below block every onboarding.
                if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ranOutOfCheeseCakes))
                {
                    // A full item returns silently, with no charge, popup or sound.
                    if (Global.SI_2_Count < UpgradeManager.maxSI2)
                    {
                        // The onboarding is dismissed before the affordability check, so it closes
                        // even if the purchase then fails for lack of funds.
                        if (OnBoarding.instance.onBoardingPlaying && !Global.isRanOutOfCheeseOnBoardingDone && !Global.isRanOutOfBruschettaOnBoardingDone)
                        {
                            Time.timeScale = 1f;
                            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ranOutOfCheeseCakes);
                            // startTime is shifted forward by Time.time minus
                            // timeBeforeOnBoarding. For example, with timeBeforeOnBoarding 100 and
                            // Time.time 112, startTime grows by 12.
                            CustomerHandler.instance.startTime += Time.time - OnBoarding.instance.timeBeforeOnBoarding;
                            OnBoarding.instance.onBoardingPlaying = false;
                            OnBoarding.instance.disableTimer = false;
                            Global.isRanOutOfCheeseOnBoardingDone = true;
                        }

                        // The refill cost is the refillCostSI2 entry indexed by slot 5's current
                        // upgradeLevel. The same expression is read again for the deduction, the
                        // log fields and totalGemsSpent, so all of them use one value within a
                        // call.
                        if (GameManager.TG >= UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel])
                        {
                            // The refill button is reached through the InGameState component on
                            // the same GameObject and hidden only if it is showing.
                            if (GetComponent<InGameState>().refillSpecialItem2.activeSelf == true)
                            {
                                GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                            }

                            // The count is set straight to the maximum rather than raised by a
                            // fixed amount. Fill updates the on-screen item only while the in-game
                            // state is current.
                            Global.SI_2_Count = UpgradeManager.maxSI2;
                            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                            {
                                SpecialItem2.instance.Fill();
                            }

                            // refilledOnceSI2 only ever moves from false to true here; repeat
                            // refills leave it set.
                            if (!refilledOnceSI2)
                            {
                                refilledOnceSI2 = true;
                            }

                            GameManager.TG -= UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                            // A refill is logged with its own sink type, with the cost in the pc
                            // fields, and sends special_item_purchased after currency_sunk.
                            Global.sinkType = "Special Item Purchase During Gameplay";
                            Global.gcSunk = "0";
                            Global.pcSunk = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                            Global.pcSunkDouble = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                            Global.gcSunkDouble = 0f;
                            Global.upgradeName = "Loc1_CheeseCake";
                            // The current upgradeLevel of slot 5 is logged, unlike the 0 that
                            // UnlockSpecialItems logs.
                            Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel;
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                            // totalGemsSpent is raised before CheckAchievement runs below, so the
                            // achievement check sees this refill.
                            Global.totalGemsSpent += UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];

                            // Closing the popup and turning the dust-bin collider back on reverses
                            // what EnableRefillPopupForSpecialItem2 did when it opened the popup.
                            InGameState.instance.refillPopup.SetActive(false);
                            EnableDustBinCollider();
                            CheckAchievement();
                            MainMenuState.instance.UpdateTreasury();

                            // purchasePitch is cleared before the success sound plays, as in
                            // UnlockSpecialItems.
                            SoundManager.instance.purchasePitch = false;
                            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

                            CheckLockedItems();
                            UpdateUpgradeItems();
                        }
                        else
                        {
                            // When funds are short during play, the time scale is set to 0 and SFX
                            // are muted, so the game stays frozen under the not-enough popup. The
                            // refill popup is not closed here and the dust-bin collider stays
                            // disabled.
                            if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                            {
                                Time.timeScale = 0f;
                                SoundManager.instance.MuteAllSFXFromList(true);
                            }
                            CitySelectionState.instance.storeID = 1;
                            MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                            // ctaSource is the slot's productName followed by an underscore.
                            Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].productName + "_";
                            SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE); // Play disable tap sound effect
                        }
                    }
                }
                break;
            // Each city from 1 to 14 calls its own refill method, and each method reads its own
            // cost table and count limit.
            case 1:
                RefillChocolateTruffle();
                break;
            case 2:
                RefillChurros();
                break;
            case 3:
                RefillDonuts();
                break;
            case 4:
                RefillCookies();
                break;
            case 5:
                RefillPudding();
                break;
            case 6:
                RefillKeyLime();
                break;
            case 7:
                RefillDanishPastry();
                break;
            case 8:
                RefillCupCake();
                break;
            case 9:
                RefillCakePop();
                break;
            case 10:
                RefillFortuneCookies();
                break;
            case 11:
                RefillCherryBakewellTarts();
                break;
            case 12:
                RefillBlackForestCake();
                break;
            case 13:
                RefillTresLechesCake();
                break;
            case 14:
                RefillTessaractChurros();
                break;
            // Cities 15 to 23, and any id with no case, do nothing.
            case 15:
                break;
            case 16:
                break;
            case 17:
                break;
            case 18:
                break;
            case 19:
                break;
            case 20:
                break;
            case 21:
                break;
            case 22:
                break;
            case 23:
                break;
        }
    }

    /// <summary>
    /// Opens the refill popup for the current city's special item. It places the popup, writes the
    /// refill cost into the button text and plays a tap sound. The popup is shown and the dust-bin
    /// collider disabled before the switch, so an id with no case still gets both but no position
    /// or cost text.
    /// </summary>
    public void EnableRefillPopupForSpecialItem2()
    {
        InGameState.instance.refillPopup.SetActive(true);
        DisableDustBinCollider();
        switch (Global.cityID)
        {
            case 0:
                // Every case copies the local position of refillPopupPos, so the popup always
                // opens at the same spot whatever its previous position.
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // For city 0 the shown cost comes from the same table and slot-5 level that
                // RefillSpecialItem2 charges.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                // Cities 0, 1 and 2 also hide their kitchen manager's own refill object; cities
                // from 3 on do not touch one here.
                KitchenManager.instance.refillSpecialItem2.SetActive(false);
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 1:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // City 1 shows refillCostChoclateTruffle at slot 2's level, the same amount
                // RefillChocolateTruffle checks and deducts.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                PizzaKitchenManager.instance.refillSpecialItem2.SetActive(false);
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 2:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // City 2 shows the refillCostChurros entry that RefillChurros charges.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                MaxiconKitchenManager.instance.refillSpecialItem.SetActive(false);
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 3:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 4:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 5:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 6:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // Cities 6 and 7 read the upgrade level from slot 0 rather than slot 2.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 7:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 8:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // Cities 8 and 9 read the level from slot 3, the slot their items unlock through
                // in UnlockSpecialItems.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 9:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 10:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 11:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 12:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 13:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
            case 14:
                InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                // City 14 shows the refillCostTessaractChurros entry at slot 2's level, which
                // RefillTessaractChurros charges.
                InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
                break;
        }
    }

    /// <summary>
    /// Refills the chocolate truffle in the same steps as the city 0 path. Unlike that path, any
    /// running onboarding blocks the refill and no onboarding is dismissed here. The cost is the
    /// refillCostChoclateTruffle entry at slot 2's upgradeLevel.
    /// </summary>
    public void RefillChocolateTruffle()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            // Below-max only: a full truffle count returns without charging or showing anything.
            if (Global.ChocolateTruffleCount < UpgradeManager.maxCountChoclateTruffle)
            {
                // For example, if slot 2's upgradeLevel is 1, the cost read here and deducted
                // below is refillCostChoclateTruffle[1].
                if (GameManager.TG >= UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf == true)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // The count is restored to maxCountChoclateTruffle, the same value
                    // UnlockSpecialItems sets on unlock.
                    Global.ChocolateTruffleCount = UpgradeManager.maxCountChoclateTruffle;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // refilledOnceChocolateTruffle is set on the first successful refill and left
                    // true afterwards.
                    if (!refilledOnceChocolateTruffle)
                    {
                        refilledOnceChocolateTruffle = true;
                    }

                    GameManager.TG -= UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0f;
                    Global.upgradeName = "Loc2_ChocolateTruffle";
                    // The logged level is slot 2's upgradeLevel, the same index that chose the
                    // cost.
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    // Closing the popup and re-enabling the dust-bin collider pairs with
                    // EnableRefillPopupForSpecialItem2.
                    InGameState.instance.refillPopup.SetActive(false);
                    EnableDustBinCollider();
                    CheckAchievement();
                    MainMenuState.instance.UpdateTreasury();

                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
                else
                {
                    // When funds are short in play, the game is frozen and muted while the
                    // not-enough popup is shown, and the refill popup stays open.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0f;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE); // Play disable tap sound effect
                }
            }
        }
    }

    /// <summary>
    /// Refills churros like RefillChocolateTruffle, using the churros count and cost tables. A
    /// successful refill also turns the kitchen's churros tray back on.
    /// </summary>
    public void RefillChurros()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            // Nothing happens unless ChurrosCount is below maxCountChurros.
            if (Global.ChurrosCount < UpgradeManager.maxCountChurros)
            {
                if (GameManager.TG >= UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf == true)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    Global.ChurrosCount = UpgradeManager.maxCountChurros;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // refilledOnceChurros only moves from false to true.
                    if (!refilledOnceChurros)
                    {
                        refilledOnceChurros = true;
                    }

                    GameManager.TG -= UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0f;
                    Global.upgradeName = "Loc3_Churros";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);
                    EnableDustBinCollider();
                    CheckAchievement();
                    // The tray is enabled only when a MaxiconKitchenManager instance exists, so
                    // the refill still completes when that kitchen is not loaded.
                    if (MaxiconKitchenManager.instance != null)
                    {
                        MaxiconKitchenManager.instance.churrosTray.enabled = true;
                    }
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
                else
                {
                    // The failure path matches the other refills: freeze and mute only in the
                    // in-game state, then the popup, storeID 1 and a ctaSource built from slot 2's
                    // productName.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0f;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE); // Play disable tap sound effect
                }
            }
        }
    }

    /// <summary>
    /// Refills the tessaract churros with the same guards as the other per-item refills, using
    /// maxTessaractChurros and refillCostTessaractChurros at slot 2's level. A successful refill
    /// also turns the space street kitchen's tray back on.
    /// </summary>
    public void RefillTessaractChurros()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            // A full tessaract churros count returns without any charge or message.
            if (Global.TessaractChurrosCount < UpgradeManager.maxTessaractChurros)
            {
                if (GameManager.TG >= UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf == true)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // The count is set straight to maxTessaractChurros, the value
                    // UnlockSpecialItems sets for city 14.
                    Global.TessaractChurrosCount = UpgradeManager.maxTessaractChurros;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    GameManager.TG -= UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    // totalGemsSpent is raised here, right after the deduction and before the log
                    // fields, but still ahead of CheckAchievement below.
                    Global.totalGemsSpent += UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0f;
                    // The upgradeName matches the one UnlockSpecialItems sets for city 14.
                    Global.upgradeName = "Loc15_TessaractChurros";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);


                    InGameState.instance.refillPopup.SetActive(false);
                    EnableDustBinCollider();
                    CheckAchievement();
                    // The tray is enabled only when a SpaceStreetKitchenManager instance exists;
                    // otherwise the refill finishes without touching a tray.
                    if (SpaceStreetKitchenManager.instance != null)
                    {
                        SpaceStreetKitchenManager.instance.tessaractChurrosTray.enabled = true;
                    }
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
                else
                {
                    // When funds are short, the game is frozen and muted while in play, the
                    // not-enough popup is shown and storeID is set to 1.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0f;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE); // Play disable tap sound effect
                }
            }
        }
    }

    /// <summary>
    /// Calls EnableDustBinCollider on the current city's kitchen manager, one manager per city id
    /// from 0 to 14. A missing instance is skipped, and any other city id does nothing. In this
    /// code it runs only after a successful refill, undoing the disable done when the refill popup
    /// opened.
    /// </summary>
    void EnableDustBinCollider()
    {
        switch (Global.cityID)
        {
            case 0:
                // Each case checks its manager's instance for null first, so calling this outside
                // that city's kitchen does nothing.
                if (KitchenManager.instance != null)
                {
                    KitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 1:
                if (PizzaKitchenManager.instance != null)
                {
                    PizzaKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 2:
                if (MaxiconKitchenManager.instance != null)
                {
                    MaxiconKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 3:
                if (BakeryKitchenManager.instance != null)
                {
                    BakeryKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 4:
                if (SandwichKitchenManager.instance != null)
                {
                    SandwichKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 5:
                if (AsianKitchenManager.instance != null)
                {
                    AsianKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 6:
                if (BBQKitchenManager.instance != null)
                {
                    BBQKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 7:
                if (BreakfastKitchenManager.instance != null)
                {
                    BreakfastKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 8:
                if (WaffleKitchenManager.instance != null)
                {
                    WaffleKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 9:
                if (IcecreamKitchenManager.instance != null)
                {
                    IcecreamKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 10:
                if (BubbleTeaKitchenManager.instance != null)
                {
                    BubbleTeaKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 11:
                if (FishAndChipsKitchenManager.instance != null)
                {
                    FishAndChipsKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 12:
                if (AlpineKitchenManager.instance != null)
                {
                    AlpineKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 13:
                if (TapasKitchenManager.instance != null)
                {
                    TapasKitchenManager.instance.EnableDustBinCollider();
                }
                break;

            case 14:
                if (SpaceStreetKitchenManager.instance != null)
                {
                    SpaceStreetKitchenManager.instance.EnableDustBinCollider();
                }
                break;
        }
    }
}
