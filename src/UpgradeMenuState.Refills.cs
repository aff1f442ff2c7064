/*
 * Buys refills of one special item per method, each with its own count, cap and cost table, and
 * every refill method follows the same path. A call does nothing while onboarding plays or once
 * the item's count has reached its cap. If GameManager.TG is below the refill cost, the
 * not-enough-gems popup and store routing are set up instead, and gameplay is paused first when
 * the in-game state is active. Otherwise the count goes back to its cap, the cost is taken from
 * TG, analytics globals are filled and two events are sent, and the UI and upgrade lists are
 * refreshed. DisableDustBinCollider picks the current city's kitchen manager from Global.cityID.
 */
using UnityEngine;
using DG.Tweening;

//Here's all the functions for when you purchase a item with gems

public partial class UpgradeMenuState : MenuState 
{
	//Dust bin collider are disabled to ensure dust bin does not trigger with the purchase
	void DisableDustBinCollider()
	{
		// Global.cityID selects which kitchen manager singleton gets the call; ids 0 to 14 each
		// map to one manager, while 15 to 23 and any id outside 0 to 23 fall through without
		// touching a collider.
		switch(Global.cityID)
		{
		//Churros
		case 0:
			// The kitchen manager singleton only exists while that city's kitchen is loaded, so
			// the null check turns the call into a no-op rather than an exception when it is
			// absent.
			if(KitchenManager.instance != null)
			{
				KitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Pizza
		case 1:
			if(PizzaKitchenManager.instance != null)
			{
				PizzaKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Milkshake
		case 2:
			if(MaxiconKitchenManager.instance != null)
			{
				MaxiconKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Bakery
		case 3:
			if(BakeryKitchenManager.instance != null)
			{
				BakeryKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Sandwich
		case 4:
			if(SandwichKitchenManager.instance != null)
			{
				SandwichKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Asian
		case 5:
			if(AsianKitchenManager.instance != null)
			{
				AsianKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//BBQ
		case 6:
			if(BBQKitchenManager.instance != null)
			{
				BBQKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Breakfast
		case 7:
			if(BreakfastKitchenManager.instance != null)
			{
				BreakfastKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Waffle
		case 8:
			if(WaffleKitchenManager.instance != null)
			{
				WaffleKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Icecream
		case 9:
			if(IcecreamKitchenManager.instance != null)
			{
				IcecreamKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//BubbleTea
		case 10:
			if(BubbleTeaKitchenManager.instance != null)
			{
				BubbleTeaKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//FishNChips
		case 11:
			if(FishAndChipsKitchenManager.instance != null)
			{
				FishAndChipsKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Alpine
		case 12:
			if(AlpineKitchenManager.instance != null)
			{
				AlpineKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//Tapas
		case 13:
            if(TapasKitchenManager.instance != null)
            {
                TapasKitchenManager.instance.DisableDustBinCollider();
            }
            break;

		//SpaceStreet
		case 14:
			if(SpaceStreetKitchenManager.instance != null)
			{
				SpaceStreetKitchenManager.instance.DisableDustBinCollider();
			}
			break;

		//NewYork
		case 15:
			// Cities 15 to 23 have an empty case, so for them this method leaves every collider as
			// it is.
			break;

		//Italy
		case 16:
			break;

		//Sweden
		case 17:
			break;

		//Japan
		case 18:
			break;

		//Paris
		case 19:
			break;

		//Greece
		case 20:
			break;

        //Mexico
        case 21:
            break;

        //London
        case 22:
            break;

        //Thailand
        case 23:
            break;
		}
	}

    /// <summary>
    /// Refills the cookies count to UpgradeManager.maxCountCookies. The cost comes from
    /// refillCostCookies, indexed by the upgrade level of product slot 2 of the current city.
    /// </summary>
    public void RefillCookies()
    {
        // While onboarding is playing, the whole purchase is ignored: no popup, no charge and no
        // count change.
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            // A count already at or above the cap skips everything, so a full stock is never
            // charged for and never shows the popup.
            if (Global.CookiesCount < UpgradeManager.maxCountCookies)
            {
                // The cost index is the upgrade level of slot 2 of the current city, so that level
                // must be a valid index into refillCostCookies. For example, if
                // refillCostCookies[1] were 5 at level 1, a TG of 3 takes this branch because 3 <
                // 5, while a TG of 5 or more goes on to the refill.
                if (GameManager.TG < UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    // Pausing and muting happen only when the in-game state is active. From menus,
                    // the popup opens over the menu with time left running.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    // The not-enough-gems text is fetched through Localization.Get before it is
                    // shown in the popup.
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    // Sets CitySelectionState's storeID to 1 before the popup can lead on to the
                    // store.
                    CitySelectionState.instance.storeID = 1;
                    // Global.ctaSource becomes the product name of slot 2 followed by an
                    // underscore, so each refill records which product sent the player on.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    // GetComponent here looks on this GameObject, so an InGameState component must
                    // sit on the same object as this menu state, or the access throws.
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // The count is set straight to the cap, whatever was left, so a refill from 0
                    // or from one below the cap costs the same.
                    Global.CookiesCount = UpgradeManager.maxCountCookies;
                    // SpecialItem2.Fill is only called while in game, since the special item
                    // object belongs to gameplay; outside it only the stored count changes.
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // The once-refilled flag only ever goes from false to true here, and later
                    // refills leave it set.
                    if (!refilledOnceCookies)
                    {
                        refilledOnceCookies = true;
                    }

                    // The same indexed cost checked above is now subtracted. In the earlier
                    // example, a TG of 8 with cost 5 leaves 3, and because of the check TG never
                    // goes below 0 here.
                    GameManager.TG -= UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    // These globals are filled in before the two analytics events below are sent,
                    // so they hold this purchase's figures at that moment. The gc fields are
                    // zeroed and the pc fields carry the cost, as a string and as a double.
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Sets a fixed item name and the slot-2 upgrade level that was used for the
                    // price, so both describe this exact purchase.
                    Global.upgradeName = "Loc5_Cookies";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;

                    // Two events go out for one purchase, currency_sunk and then
                    // special_item_purchased, both after the globals are set.
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    // Adds the cost to a running total, kept apart from TG, which only tracks the
                    // current amount.
                    Global.totalGemsSpent += UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    // The refill popup is closed through the InGameState singleton, whereas the
                    // object above is reached through GetComponent; both must be available for
                    // this step.
                    InGameState.instance.refillPopup.SetActive(false);

                    // Restores the dust bin collider, the counterpart of DisableDustBinCollider,
                    // once the purchase is complete.
                    EnableDustBinCollider();

                    CheckAchievement();

                    // Refils Trays (A BIT OF A HACK THAT WORKS)
                    if (SandwichKitchenManager.instance != null)
                    {
                        // Runs only when a sandwich kitchen manager exists, and turns the cookies
                        // tray component back on so the refilled stock shows in the kitchen.
                        SandwichKitchenManager.instance.cookiesTray.enabled = true;
                    }
                    

                    // After TG has changed, the treasury display, the sound, the locked-item state
                    // and the upgrade item list are refreshed in this order, so the menus show the
                    // new balance.
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.AsianPuddingCount up to maxCountPudding. The price comes from
    /// refillCostAsianPudding, indexed by the slot-2 upgrade level of the current city, and it
    /// follows the same guards and order as RefillCookies.
    /// </summary>
    public void RefillPudding()
    {
        // Onboarding blocks the purchase entirely, as in the other refill methods.
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.AsianPuddingCount < UpgradeManager.maxCountPudding)
            {
                // For example, if the slot-2 level is 2, the price is refillCostAsianPudding[2],
                // and a TG below that shows the popup. The level must stay inside that array's
                // bounds.
                if (GameManager.TG < UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // ctaSource takes slot 2's product name, the same slot that priced this
                    // refill.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap, no matter how many were left.
                    Global.AsianPuddingCount = UpgradeManager.maxCountPudding;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    if (!refilledOnceAsianPudding)
                    {
                        refilledOnceAsianPudding = true;
                    }

                    // TG is at least the cost here, so subtracting it cannot make TG negative.
                    GameManager.TG -= UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Names this purchase for the analytics events sent just after.
                    Global.upgradeName = "Loc6_AsianPudding";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Re-enables the dust bin collider after the purchase.
                    EnableDustBinCollider();

                    CheckAchievement();
                    // Refils Trays (A BIT OF A HACK THAT WORKS)
                    if (AsianKitchenManager.instance != null)
                    {
                        // Only when the Asian kitchen manager exists is its pudding tray component
                        // re-enabled, showing the restored stock.
                        AsianKitchenManager.instance.puddingTray.enabled = true;
                    }

                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.DonutCount up to maxCountDonuts, priced from refillCostDonuts at the slot-2
    /// upgrade level of the current city.
    /// </summary>
    public void RefillDonuts()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.DonutCount < UpgradeManager.maxCountDonuts)
            {
                // If, say, refillCostDonuts at the current level were 4 and TG were 4, the check 4
                // < 4 is false, so the refill goes ahead and leaves TG at 0.
                if (GameManager.TG < UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // Records slot 2's product name plus an underscore as the source for the store
                    // route.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                } 

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count straight to the cap.
                    Global.DonutCount = UpgradeManager.maxCountDonuts;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // The flag set by this method is refilledOnceChurros, which stays true once
                    // set.
                    if (!refilledOnceChurros)
                    {
                        refilledOnceChurros = true;
                    }

                    // Takes the slot-2-indexed donut cost from TG, the same value checked above.
                    GameManager.TG -= UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name for the donut refill, paired with the slot-2 level on
                    // the next line.
                    Global.upgradeName = "Loc4_Donuts";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Here the dust bin collider is restored before the tray step and before
                    // CheckAchievement.
                    EnableDustBinCollider();

                    // Refils Trays (A BIT OF A HACK THAT WORKS)
                    if (BakeryKitchenManager.instance != null)
                    {
                        // Only when the bakery kitchen manager exists is its donut tray component
                        // re-enabled.
                        BakeryKitchenManager.instance.donutTray.enabled = true;
                    }

                    // Achievement checks run after TG and the counters have been updated.
                    CheckAchievement();

                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.BBQKeyLimePieCount up to maxCountKeyLime. Unlike the cookie, pudding and
    /// donut refills, the price index here is the upgrade level of product slot 0.
    /// </summary>
    public void RefillKeyLime()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.BBQKeyLimePieCount < UpgradeManager.maxCountKeyLime)
            {
                // The key lime price uses productUpgrade[0], so for example a slot-0 level of 3
                // reads refillCostBBQ_KeyLime[3], and that index must exist in the array.
                if (GameManager.TG < UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // The store source also comes from slot 0, matching the slot used for the
                    // price.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.BBQKeyLimePieCount = UpgradeManager.maxCountKeyLime;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    if (!refilledOnceBBQ_KeyLime)
                    {
                        refilledOnceBBQ_KeyLime = true;
                    }

                    // The deducted amount repeats the slot-0 lookup, so price and charge always
                    // agree.
                    GameManager.TG -= UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    Global.upgradeName = "Loc7_BBQKeyLimePie";
                    // The reported level is slot 0's, the same level used for the price.
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Restores the dust bin collider, then runs achievement checks, then moves on
                    // to the tray step.
                    EnableDustBinCollider();
                    CheckAchievement();
                    // Refils Trays (A BIT OF A HACK THAT WORKS)
                    if (BBQKitchenManager.instance != null)
                    {
                        // Only when the BBQ kitchen manager exists is its KeyLimePieTray component
                        // re-enabled.
                        BBQKitchenManager.instance.KeyLimePieTray.enabled = true;
                    }

                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.BreakfastDanishPastryCount up to maxCountDanishPastry, priced by slot 0's
    /// upgrade level. It has no tray step, so no kitchen component is touched after the purchase.
    /// </summary>
    public void RefillDanishPastry()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.BreakfastDanishPastryCount < UpgradeManager.maxCountDanishPastry)
            {
                // Price lookup is refillCostDanishPastry at slot 0's upgrade level, and a TG below
                // it leads to the popup branch.
                if (GameManager.TG < UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // Slot 0's product name is used for the store source.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.BreakfastDanishPastryCount = UpgradeManager.maxCountDanishPastry;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    if (!refilledOnceDanishPastry)
                    {
                        refilledOnceDanishPastry = true;
                    }

                    // TG is reduced by the same slot-0-indexed Danish pastry cost.
                    GameManager.TG -= UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name for this item, together with the slot-0 level.
                    Global.upgradeName = "Loc8_DanishPastry";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Collider restore and achievement checks run straight before the shared UI
                    // refresh, since this item has no tray to re-enable.
                    EnableDustBinCollider();
                    CheckAchievement();
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.CupCakeCount up to maxCountCupcake. The price index is the upgrade level of
    /// product slot 3.
    /// </summary>
    public void RefillCupCake()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.CupCakeCount < UpgradeManager.maxCountCupcake)
            {
                // For example, a slot-3 level of 0 reads refillCostCupcake[0]; TG below that value
                // shows the popup.
                if (GameManager.TG < UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // Store source from slot 3's product name.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.CupCakeCount = UpgradeManager.maxCountCupcake;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    if (!refilledOnceCupcake)
                    {
                        refilledOnceCupcake = true;
                    }

                    // Deducts the slot-3-indexed cupcake cost checked above.
                    GameManager.TG -= UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name, paired with slot 3's level.
                    Global.upgradeName = "Loc9_Cupcake";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // As with the Danish pastry refill, no tray is re-enabled after the collider
                    // restore.
                    EnableDustBinCollider();
                    CheckAchievement();
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.CakePopCount up to maxCountCakePop, priced by slot 3's upgrade level like the
    /// cupcake refill.
    /// </summary>
    public void RefillCakePop()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.CakePopCount < UpgradeManager.maxCountCakePop)
            {
                // Price is refillCostCakePop at slot 3's level; with TG below it, the purchase is
                // refused through the popup branch.
                if (GameManager.TG < UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;

                    // Store source from slot 3's product name.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.CakePopCount = UpgradeManager.maxCountCakePop;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    if (!refilledOnceCakePop)
                    {
                        refilledOnceCakePop = true;
                    }

                    // Deducts the same slot-3-indexed cake pop cost.
                    GameManager.TG -= UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name, reported with slot 3's level.
                    Global.upgradeName = "Loc10_CakePop";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Here achievement checks run before the dust bin collider is restored, the
                    // reverse of the cookie and donut refills.
                    CheckAchievement();
                    EnableDustBinCollider();
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }

    /// <summary>
    /// Refills Global.BubbleTeaFortuneCookiesCount up to maxCountFortuneCookie. The price index is
    /// the upgrade level of product slot 5, so the current city needs at least six product slots.
    /// </summary>
    public void RefillFortuneCookies()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.BubbleTeaFortuneCookiesCount < UpgradeManager.maxCountFortuneCookie)
            {
                // Price is refillBubbleTeaFortuneCookies at slot 5's level; for example, level 1
                // reads index 1 of that array.
                if (GameManager.TG < UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }
                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;

                    // Store source from slot 5's product name.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.BubbleTeaFortuneCookiesCount = UpgradeManager.maxCountFortuneCookie;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // Sets refilledOnceFortuneCookies, which stays true on later refills.
                    if (!refilledOnceFortuneCookies)
                    {
                        refilledOnceFortuneCookies = true;
                    }

                    // Deducts the slot-5-indexed fortune cookie cost.
                    GameManager.TG -= UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name, reported with slot 5's level.
                    Global.upgradeName = "Loc11_FortuneCookies";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Achievement checks come first, then the collider restore, with no tray step.
                    CheckAchievement();
                    EnableDustBinCollider();
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }
    /// <summary>
    /// Refills Global.FishAndChipsCherryTratCount up to maxCountCherryTrat, priced from
    /// refillCostCherryTrat at slot 2's upgrade level of the current city.
    /// </summary>
    public void RefillCherryBakewellTarts()
    {
        if (!OnBoarding.instance.onBoardingPlaying)
        {
            if (Global.FishAndChipsCherryTratCount < UpgradeManager.maxCountCherryTrat)
            {
                // For example, if refillCostCherryTrat at the slot-2 level were 6 and TG were 10,
                // the refill goes ahead and TG ends at 4.
                if (GameManager.TG < UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
                {
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        Time.timeScale = 0;
                        SoundManager.instance.MuteAllSFXFromList(true);
                    }

                    MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                    CitySelectionState.instance.storeID = 1;
                    // Store source from slot 2's product name.
                    Global.ctaSource = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].productName + "_";
                    SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                }

                else
                {
                    if (GetComponent<InGameState>().refillSpecialItem2.activeSelf)
                    {
                        GetComponent<InGameState>().refillSpecialItem2.SetActive(false);
                    }

                    // Sets the count to the cap.
                    Global.FishAndChipsCherryTratCount = UpgradeManager.maxCountCherryTrat;
                    if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
                    {
                        SpecialItem2.instance.Fill();
                    }

                    // The flag set by this method is refilledOnceFortuneCookies, the same one
                    // RefillFortuneCookies sets.
                    if (!refilledOnceFortuneCookies)
                    {
                        refilledOnceFortuneCookies = true;
                    }

                    // Deducts the slot-2-indexed cherry tart cost.
                    GameManager.TG -= UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.sinkType = "Special Item Purchase During Gameplay";
                    Global.gcSunk = "0";
                    Global.pcSunk = UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].ToString();
                    Global.pcSunkDouble = UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
                    Global.gcSunkDouble = 0;

                    // Fixed analytics name for this refill, reported with slot 2's level.
                    Global.upgradeName = "Loc12_CherryTart";
                    Global.itemCurrentUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel;

                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
                    AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_purchased);

                    Global.totalGemsSpent += UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];

                    InGameState.instance.refillPopup.SetActive(false);

                    // Achievement checks run before the collider restore, then the same UI refresh
                    // as the other refill methods follows.
                    CheckAchievement();
                    EnableDustBinCollider();
                    MainMenuState.instance.UpdateTreasury();
                    SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
                    CheckLockedItems();
                    UpdateUpgradeItems();
                }
            }
        }
    }
}
