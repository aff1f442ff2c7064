/*
 * Handles the two Buy buttons of the upgrade menu: one for product and ingredient upgrades and one
 * for appliance upgrades. Both methods follow the same path. They fetch the current city's upgrade
 * record for the clicked id and price the next level from its cost arrays. If a balance is too
 * low, they show a popup and prepare the store button and return. Otherwise they deduct the costs,
 * add XP, raise the stored level, refresh and save through UpgradeManager, and then fill the
 * shared Global analytics fields before sending a currency_sunk event. Global.cityID picks which
 * per-city arrays, UI rows and special cases apply throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using TopicsAndProperties;

public partial class UpgradeMenuState : MenuState
{
    /// <summary>
    /// Called when a player clicks on product or Ingredient Upgrade Buy button.
    /// </summary>
    /// <param name="id">Ingredient ID.</param>
    public void OnProductsBuyClick(int id)
	{
        // In city 1 an id of 5 is replaced by 2 before anything is read, so the upgrade record,
        // the level arrays, the UI row and the analytics name all use index 2 from here on.
        if (Global.cityID == 1  && id == 5)
        {
            id = 2;
        }
        // This flag is set before the balance checks, so it stays true even when the purchase is
        // refused below.
        isUpgradeProductOrIngredient = true;
        
        // The record is chosen by city first and then by product id, so the same id can mean a
        // different product in each city.
        ProductUpgrade productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[id];
        int upgradeLvl = productUpgrade.upgradeLevel;
        // Costs are read for the level being bought, not the current one. For example, at
        // upgradeLevel 2 both costs and the XP reward come from index 3. upgradeLvl + 1 must be a
        // valid index into these arrays, or the lookup throws IndexOutOfRangeException.
        int costCoins = productUpgrade.upgradeCostCoins[upgradeLvl + 1];
		int costGems = productUpgrade.upgradeCostGolds[upgradeLvl + 1];

		// The coin check runs first. When both balances are too low, only the coins popup appears
		// and storeID is 0.
		if (GameManager.TC < costCoins)
        {
            MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughCoins"), true, 0);
			storeOkButton.SetActive (true);			
            // storeID 0 here and 1 in the gems branch tell CitySelectionState which store section
            // the OK button should lead to.
            CitySelectionState.instance.storeID = 0;
			// The product name plus an underscore is stored as the source of the call to action,
			// for example "Cheese Cake_".
			Global.ctaSource = productUpgrade.productName+"_";
			SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP_DISABLE);
			return;
		}
        else if (GameManager.TG < costGems)
        {
            MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			storeOkButton.SetActive (true);      
            CitySelectionState.instance.storeID = 1;
			Global.ctaSource = productUpgrade.productName+"_";
			SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP_DISABLE);
			return;
		}
        else
        {
            // Both currencies are deducted together, and only after both checks have passed, so a
            // refused purchase leaves both balances unchanged.
            GameManager.TC -= costCoins;
            GameManager.TG -= costGems;

			// The lifetime spend totals are raised before CheckAchievement so that any spend-based
			// achievement sees this purchase.
			Global.totalCoinsSpent += costCoins;
			Global.totalGemsSpent += costGems;

            CheckAchievement();

			// The XP uses the cached upgradeLvl, so it matches the level whose costs were just
			// paid, even though the record is refreshed further down.
			Global.totalXPEarned += productUpgrade.xpRewarded [upgradeLvl+1];
			PlayerExperience.PX += productUpgrade.xpRewarded [upgradeLvl+1];
			PlayerExperience.CalculatePlayerExperience ();

            // City 0 keeps its levels in a one-dimensional array indexed by id. Every other city
            // uses a two-dimensional array whose first index is cityID - 1, so city 3 uses row 2.
            if(Global.cityID == 0)
            {
                UpgradeManager.productUpgradeLevel[id]++;

                if (UpgradeManager.productUpgradeLevel[id] > 2)
                {
                    SoundManager.instance.purchasePitch = false;
                }
                else
                {
                    SoundManager.instance.purchasePitch = false;
                }
            }
            else
            {
                UpgradeManager.newCitiesProductUpgradeLevel[Global.cityID - 1,id]++;

                if (UpgradeManager.newCitiesProductUpgradeLevel [Global.cityID - 1, id] > 2)
                {
                    SoundManager.instance.purchasePitch = false;
                } 
                else
                {
                    SoundManager.instance.purchasePitch = false;
                }
            }

			// The raised level is pushed back into the per-city records by
			// UpdateUpgradeLevelProduct and then saved. Everything after this reads
			// productUpgrade.upgradeLevel after that refresh, whereas costs and XP used the value
			// cached before it.
			UpgradeManager.UpdateUpgradeLevelProduct (Global.cityID);
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

			UpgradeManager.SaveUpgradeLevel ();

            // Calculate the total upgrades
			CalculateTotalUpgradesNumber();
                        
            // Spawns the XP reward moving from this product's row on the menu to the HUD XP
            // target. The rows always come from productUpgradeDetails[0] and are indexed by the
            // same id.
            GenerateCollectableCoins.instance.GenerateXP (productUpgrade.xpRewarded [upgradeLvl+1], 
                                                          productUpgradeDetails[0].upgradeDetailsForProduct[id].xpObject.position, 
                                                          xpHUDTargetPos.position);
            
            // The treasury display is refreshed only now, after the currencies were changed above.
            MainMenuState.instance.UpdateTreasury();

			//analytics            
			Global.sinkType = "Ingredient Upgrade";
			// The spend is stored both as text and as a number, because separate Global fields
			// hold each form.
			Global.gcSunk = costCoins.ToString ();
			Global.pcSunk = costGems.ToString ();
			Global.gcSunkDouble = costCoins;
			Global.pcSunkDouble = costGems;
		
			// Builds "Loc" plus cityID + 1, then the product name and the level read after the
			// refresh. For example, cityID 4 with Cookies at level 3 gives "Loc5_Cookies_Lev3". A
			// cityID outside 0 to 23 leaves upgradeName unchanged.
			switch (Global.cityID)
			{
			case 0:
				Global.upgradeName = "Loc1_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 1:
				Global.upgradeName = "Loc2_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 2:
				Global.upgradeName = "Loc3_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 3:
				Global.upgradeName = "Loc4_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 4:
				Global.upgradeName = "Loc5_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 5:
				Global.upgradeName = "Loc6_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 6:
				Global.upgradeName = "Loc7_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 7:
				Global.upgradeName = "Loc8_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 8:
				Global.upgradeName = "Loc9_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 9:
				Global.upgradeName = "Loc10_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 10:
				Global.upgradeName = "Loc11_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 11:
				Global.upgradeName = "Loc12_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 12:
				Global.upgradeName = "Loc13_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 13:
				Global.upgradeName = "Loc14_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 14:
				Global.upgradeName = "Loc15_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 15:
				Global.upgradeName = "Loc16_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 16:
				Global.upgradeName = "Loc17_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 17:
				Global.upgradeName = "Loc18_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 18:
				Global.upgradeName = "Loc19_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 19:
				Global.upgradeName = "Loc20_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 20:
				Global.upgradeName = "Loc21_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 21:
				Global.upgradeName = "Loc22_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 22:
				Global.upgradeName = "Loc23_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			case 23:
				Global.upgradeName = "Loc24_"+productUpgrade.productName+"_Lev"+productUpgrade.upgradeLevel;
				break;
			}
			// Like the name above, this uses the level read after UpdateUpgradeLevelProduct.
			Global.itemCurrentUpgradeLevel = productUpgrade.upgradeLevel;
			                        
            // The event is sent only after sinkType, the sunk amounts, upgradeName and
            // itemCurrentUpgradeLevel are all set, so moving it earlier would report stale values.
            AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sunk);

			// This is checked after CalculatePlayerExperience has run with the new XP, so the
			// level-up display follows the same purchase.
			if(Global.isPlayerLevelUp)
				StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());

            // Per-city touch-ups to the product rows, all of which use the level after the
            // refresh. Each city that has a refill price looks up its own refill cost table by the
            // new level and writes it to gemForRefill. Several cities also hide the last child of
            // the row's itemInfo.
            switch (Global.cityID)
            {
                case 0:
				// In city 0, rows with id 1 or higher hide their last itemInfo child once their
				// level is above 0. Row 0 is never touched here.
				if (id >= 1 && productUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
				if (productUpgrade.productName == "Cheese Cake") {
					// The refill price is read from refillCostSI2 at the new level. For example,
					// after buying level 2 the text shows element 2 of that table.
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostSI2 [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
                    
                    break;
                case 1:
				// In city 1 only Chocolate Truffle is handled. Its refill price is updated every
				// time, but its last child is hidden only when the level is above 0.
				if (productUpgrade.productName == "Chocolate Truffle") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostChoclateTruffle [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
					if (productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
                    break;
                case 2:
				if (productUpgrade.productName == "Churros") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostChurros [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
                case 3:
				if (productUpgrade.productName == "Donuts") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostDonuts [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
                case 4:
				if (productUpgrade.productName == "Cookies") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostCookies [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
                case 5:
				if (productUpgrade.productName == "AsianPudding") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostAsianPudding [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
                    break;
                case 6:
				if (productUpgrade.productName == "Key Lime Pie") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostBBQ_KeyLime [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
                case 7:
				// City 7 hides the last child for id 1 at any level above 0. For id 0 it also
				// requires BreakfastDanishPastryUnlock to be non-zero.
				if (id == 1 && productUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
				if (id == 0 && productUpgrade.upgradeLevel != 0 && Global.BreakfastDanishPastryUnlock != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
				if (productUpgrade.productName == "Danish Pastry") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostDanishPastry [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
                case 8:
				// In city 8, ids 1 and 2 hide their last child once upgraded. Id 3 always gets its
				// refill text from refillCostCupcake.
				if (id == 1 || id == 2) {
					if (productUpgrade.upgradeLevel != 0)
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
				if (id == 3) {

					productUpgradeDetails [0].upgradeDetailsForProduct [3].gemForRefill.text = UpgradeManager.refillCostCupcake [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [3].upgradeLevel].ToString();
					// All three conditions must hold: the unlock flag is non-zero,
					// latestLevelUnlocked for this city is still below the product's unlockLevel,
					// and the product has been upgraded at least once.
					if (Global.CupCakeUnlocked != 0 && Global.latestLevelUnlocked [8] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
				break;
			case 9:
                // Cities 9 to 13 follow the city 8 pattern for one fixed id each. The refill text
                // always updates, and the last child is hidden only under the unlock-flag,
                // unlock-level and upgrade-level test, which uses the case's own city number as
                // the latestLevelUnlocked index.
                if (id == 3) {
					productUpgradeDetails [0].upgradeDetailsForProduct [3].gemForRefill.text = UpgradeManager.refillCostCakePop [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [3].upgradeLevel].ToString();
					if (Global.CakePopUnlock != 0 && Global.latestLevelUnlocked [9] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
                    break;
                case 10:
				if (id == 5) {
					productUpgradeDetails [0].upgradeDetailsForProduct [5].gemForRefill.text = UpgradeManager.refillBubbleTeaFortuneCookies [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [5].upgradeLevel].ToString();
					if (Global.BubbleTeaFortuneCookiesUnlock != 0 && Global.latestLevelUnlocked [10] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
				break;
                case 11:
				if (id == 2) {
					productUpgradeDetails [0].upgradeDetailsForProduct [2].gemForRefill.text = UpgradeManager.refillCostCherryTrat [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].ToString();
					if (Global.FishAndChipsCherryTratUnlock != 0 && Global.latestLevelUnlocked [11] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
				break;
                case 12:
				if (id == 2) {
					productUpgradeDetails [0].upgradeDetailsForProduct [2].gemForRefill.text = UpgradeManager.refillCostBlackForestCake [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].ToString();
					if (Global.AlpineBlackForestCakeUnlocked != 0 && Global.latestLevelUnlocked [12] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
				break;
                case 13:
				if (id == 4) {
					productUpgradeDetails [0].upgradeDetailsForProduct [4].gemForRefill.text = UpgradeManager.refillCostTresLechesCake [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [4].upgradeLevel].ToString();
					if (Global.IsTapasTresLechesCakeUnlock != 0 && Global.latestLevelUnlocked [13] < productUpgrade.unlockLevel && productUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
				break;
                case 14:
				// City 14 matches by product name, as cities 0 to 6 do, so the row index is the
				// clicked id.
				if (productUpgrade.productName == "Tessaract Churros") {
					productUpgradeDetails [0].upgradeDetailsForProduct [id].gemForRefill.text = UpgradeManager.refillCostTessaractChurros [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [id].upgradeLevel].ToString();
				}
				break;
            }

            //Upgrade Effect
            productUpgradeDetails[0].upgradeDetailsForProduct[id].upgradeEffect.Stop();
            // Stop before Play restarts the effect from the beginning, even when it is still
            // running from an earlier purchase.
            productUpgradeDetails[0].upgradeDetailsForProduct[id].upgradeEffect.Play();
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);            
            // The menu items are refreshed last, after the level, the balances and the row texts
            // have all changed.
            UpdateUpgradeItems();            
        }

	}
    /// <summary>
    /// Sets Global.isTapped only while the upgrade-screen onboarding is not yet done. Once it is
    /// done, this method changes nothing.
    /// </summary>
    public void UpgradeOnBoarding()
    {
        if (!Global.isUpgradeScreenOnBoardingDone )
        {
            Global.isTapped = true;
        }
    }
    /// <summary>
    /// Called when a player clicks on Appliance Upgrade Buy button. 
    /// </summary>
    /// <param name="id">Appliance ID.</param>
    public void OnApplianceBuyClick(int id)
	{       
		// Upgrade Donuts Maker will only work when OnBoarding is playing and clicked on Donuts
        if ((id == 2 && OnBoarding.instance.onBoardingPlaying) || !OnBoarding.instance.onBoardingPlaying)
        {
            // While onboarding is playing, only appliance id 2 reaches this point. When onboarding
            // is not playing, any id does.
            isUpgradeAppliance = true;
            // Appliance records are chosen by city and id in the same way as product records, and
            // costs and XP again come from index upgradeLvl + 1.
            ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[id];
            int upgradeLvl = applianceUpgrade.upgradeLevel;
            int costCoins = applianceUpgrade.upgradeCostCoins[upgradeLvl + 1];
            int costGems = applianceUpgrade.upgradeCostGolds[upgradeLvl + 1];

            // The coins check comes first here too, and a refusal returns before any value changes
            // except isUpgradeAppliance.
            if (GameManager.TC < costCoins)
            {
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughCoins"), true, 0);
                storeOkButton.SetActive(true);
                CitySelectionState.instance.storeID = 0;
                Global.ctaSource = applianceUpgrade.applianceName+"_";
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }
            else if (GameManager.TG < costGems)
            {
                MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
                storeOkButton.SetActive(true);
                CitySelectionState.instance.storeID = 1;
                Global.ctaSource = applianceUpgrade.applianceName+"_";
                SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
                return;
            }
            else
            {
                GameManager.TC -= costCoins;
                GameManager.TG -= costGems; 
                // Unlike the product path, the treasury display is refreshed straight after the
                // deduction.
                MainMenuState.instance.UpdateTreasury();

				Global.totalCoinsSpent += costCoins;
				Global.totalGemsSpent += costGems;

                CheckAchievement();

				Global.totalXPEarned += applianceUpgrade.xpRewarded [upgradeLvl+1];
				PlayerExperience.PX += applianceUpgrade.xpRewarded [upgradeLvl+1];
				PlayerExperience.CalculatePlayerExperience ();

                if (Global.cityID == 0)
                {
                    // City 0 uses the flat applianceUpgradeLevel array. Other cities use row
                    // cityID - 1 of newCitiesApplianceUpgradeLevel.
                    UpgradeManager.applianceUpgradeLevel[id]++;

                    if (UpgradeManager.applianceUpgradeLevel[id] > 2)
                    {
                        SoundManager.instance.purchasePitch = false;
                    }
                    else
                    {
                        SoundManager.instance.purchasePitch = false;
                    }
                }
                else
                {
                    UpgradeManager.newCitiesApplianceUpgradeLevel[Global.cityID - 1, id]++;

                    if (UpgradeManager.newCitiesApplianceUpgradeLevel[Global.cityID - 1, id] > 2)
                    {
                        SoundManager.instance.purchasePitch = false;
                    }
                    else
                    {
                        SoundManager.instance.purchasePitch = false;
                    }
                }

				// The order matches the product path: update the records from the raised level,
				// play the success sound, then save.
				UpgradeManager.UpdateUpgradeLevelAppliance (Global.cityID);
                SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);

				UpgradeManager.SaveUpgradeLevel ();

                // Calculate the total upgrades
				CalculateTotalUpgradesNumber();

                // The XP effect starts from the kitchen row for this id in
                // kitchenUpgradeDetails[0] and moves to the HUD target.
                GenerateCollectableCoins.instance.GenerateXP(applianceUpgrade.xpRewarded[upgradeLvl+1], 
                                                                    kitchenUpgradeDetails[0].upgradeDetailsForKitchen[id].xpObject.position, 
                                                                    xpHUDTargetPos.position);                
                
				//analytics	                
				Global.sinkType = "Equipment Upgrade";
				Global.gcSunk = costCoins.ToString ();
				Global.pcSunk = costGems.ToString ();
				Global.gcSunkDouble = costCoins;
				Global.pcSunkDouble = costGems;

                // The analytics name comes from the kitchen row's name field, while the popup
                // source above used applianceUpgrade.applianceName.
                string name = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[id].name;

				// The name is built the same way as for products, for example cityID 0 with level
				// 1 gives "Loc1_" + name + "_Lev1". Only city 3 also asks MissionSystemManager to
				// recheck missions.
				switch (Global.cityID)
				{
				case 0:
					Global.upgradeName = "Loc1_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 1:
					Global.upgradeName = "Loc2_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 2:
					Global.upgradeName = "Loc3_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 3:
                    MissionSystemManager.instance.CheckMissions();
                    Global.upgradeName = "Loc4_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 4:
					Global.upgradeName = "Loc5_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 5:
					Global.upgradeName = "Loc6_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 6:
					Global.upgradeName = "Loc7_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 7:
					Global.upgradeName = "Loc8_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 8:
					Global.upgradeName = "Loc9_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 9:
					Global.upgradeName = "Loc10_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 10:
					Global.upgradeName = "Loc11_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 11:
					Global.upgradeName = "Loc12_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 12:
					Global.upgradeName = "Loc13_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 13:
					Global.upgradeName = "Loc14_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 14:
					Global.upgradeName = "Loc15_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 15:
					Global.upgradeName = "Loc16_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 16:
					Global.upgradeName = "Loc17_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 17:
					Global.upgradeName = "Loc18_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 18:
					Global.upgradeName = "Loc19_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 19:
					Global.upgradeName = "Loc20_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 20:
					Global.upgradeName = "Loc21_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 21:
					Global.upgradeName = "Loc22_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 22:
					Global.upgradeName = "Loc23_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				case 23:
					Global.upgradeName = "Loc24_"+name+"_Lev"+applianceUpgrade.upgradeLevel;
					break;
				}
                Debug.LogError("SUNK NAME :" + Global.upgradeName);
				Global.itemCurrentUpgradeLevel = applianceUpgrade.upgradeLevel;

                AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sunk);

				if(Global.isPlayerLevelUp)
					StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());               
                
                // The onboarding flag is set after any successful appliance purchase, whether or
                // not onboarding was playing.
                Global.isUpgradeScreenOnBoardingDone = true;
                // Per-city touch-ups to the kitchen rows, using the refreshed upgradeLevel. Most
                // cases hide the last itemInfo child of certain ids once their level is above 0.
                switch (Global.cityID)
                {
                    case 0:
						// In city 0 only ids 3 and above are affected.
						if (id >= 3 && applianceUpgrade.upgradeLevel != 0) {
							kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
						}
                        break;
                    case 6:
					// This matches on the row's own id field, not on the array index. At level 1
					// the child named "Faster Text" is hidden, and at every other level it is
					// shown.
					if (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].id == 5) {
						if (applianceUpgrade.upgradeLevel == 1) {
							kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.Find ("Faster Text").gameObject.SetActive (false);
						} else {
							kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.Find ("Faster Text").gameObject.SetActive (true);
						}
					}
                    break;
                	case 7:
					if (id >= 5 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					break;
                	case 8:
					// City 8 hides the last child for index 4 and also toggles "Faster Text" on
					// the row whose id field is 1, with the same level-1 rule as city 6.
					if (id == 4 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					if (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].id == 1) {
						if (applianceUpgrade.upgradeLevel == 1) {
							kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.Find ("Faster Text").gameObject.SetActive (false);
						} else {
							kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.Find ("Faster Text").gameObject.SetActive (true);
						}
					}
					break;
                case 10:
					if (id == 4 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					break;
                case 11:
					// City 11 applies the hide rule to ids 6 and 7 separately, and each needs a
					// level above 0.
					if (id == 7 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					if (id == 6 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					break;
                case 12:
					if (id == 5 && applianceUpgrade.upgradeLevel != 0) {
						kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.GetChild (kitchenUpgradeDetails [0].upgradeDetailsForKitchen [id].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
					break;
                }

			// Buying appliance 3 in city 1 at level 2 or higher records 4000 as
			// upgradeCostForMission before the Mission9 check, so the check reads that value.
			if (Global.cityID == 1 && id == 3 && applianceUpgrade.upgradeLevel >= 2) {
				Global.upgradeCostForMission = 4000;
				NewMissionManager.CheckMissionForPurchaseUpgradeWortthAtleat4000CoinsPizza (Mission.Mission9);
			}

            //Upgrade Effect
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[id].upgradeEffect.Stop();
            // The effect is restarted the same way as in the product path, and the item list is
            // refreshed afterwards.
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[id].upgradeEffect.Play();
            SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);            
            UpdateUpgradeItems();            

			// This closes the upgrade-button onboarding step. It hides the prompt, clears
			// onBoardingPlaying so the id-2 gate above no longer applies, and marks the step done.
			if (!Global.isUpgradeScreenOnBoardingDone || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tapOnTheUpgradeBtn)
			{
				OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.tapOnTheUpgradeBtn);
				OnBoarding.instance.onBoardingPlaying = false;
				Global.isUpgradeScreenOnBoardingDone = true;
				// The player's messaging topic is moved from ftue_incomplete_players to
				// ftue_complete_players by an unsubscribe followed by a subscribe.
				TopicsManager.GetInstance ().UnsubscribeToTopic (new string[]{ "ftue_incomplete_players" });
				TopicsManager.GetInstance ().SubscribeToTopic ("ftue_complete_players");
			}
            }
            
                      
        }
	}
	
}
