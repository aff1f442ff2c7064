/*
 * Runs the upgrade screen's back navigation, its exit, its tab switching and ingredient purchases.
 * OnBack is called from Update on Escape and from elsewhere. Each call closes at most one popup,
 * checked in a fixed priority order, and returns to level selection only when none is open. OnExit
 * then shows the normal or the challenge level list, chosen by
 * CitySelectionState.isPlayButtonClicked. The isUpgradeAppliance and isUpgradeProductOrIngredient
 * flags are set by purchases and cleared on exit or on a tab switch, and they decide whether
 * SelectCategory lays out a grid again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState
{
	public override void OnBack()
	{
		// While onboarding plays, back only sets Global.isTapped and returns, so no popup closes
		// and no state changes.
		if (OnBoarding.instance.onBoardingPlaying)
		{
			Global.isTapped = true;
			return;
		}
		// The capped-ad popup comes before every other popup, but only when AdManager and its
		// popup reference exist.
		if (AdManager.instance != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup != null && AdManager.instance.cappedTVObjects.NextAdAvailablePopup.activeSelf)
		{
			AdManager.instance.DisableCapTVAdPopup();
			return;
		}
		if (MiniStoreScript.instance != null)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
				return;
			}
			// The mini store counts as open when its first child is active; closing it plays the
			// tap sound.
			if (MiniStoreScript.instance.transform.GetChild(0).gameObject.activeSelf)
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				MiniStoreScript.instance.DisableMiniStore(false);
				return;
			}
		}
		// If a notification popup sits over the offer popup, one back press closes the
		// notification and a second press closes the offer.
		if (ChineseNewYearEvent.instance.chineseOfferPopUp.activeSelf)
		{
			if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
			}
			else
			{
				ChineseNewYearEvent.instance.DisableChineseOfferPopUp(false);
			}
		}
		else if (!OnBoarding.instance.onBoardingPlaying)
		{
			// A pending level-up flag or either level-up screen takes priority over the other
			// popups and the screen change.
			if (Global.isPlayerLevelUp || MainMenuState.instance.playerLevelUpScreen.activeSelf || MainMenuState.instance.newCityUnlockLevelUpScreen.activeSelf)
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				MenuSystem.instance.GetComponent<MainMenuState>().DisableLevelUpScreen();
			}
			else if (MainMenuState.instance.notificationPopUp.activeSelf)
			{
				MainMenuState.instance.DisableNotificationPopUp();
			}
			else if (MainMenuState.instance.textPopUp.activeSelf)
			{
				MainMenuState.instance.DisableTextPopUp();
			}
			else if (Global.cityID == 0 && autoCookerUnlockInfoPopup.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopup();
			}
			else if (Global.cityID == 2 && autoCookerTexMex.autoCookerUnlockInfoPopupTexMex.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupTexMex();
			}
			else if (Global.cityID == 5 && autoCookerAsian.autoCookerUnlockInfoPopupAsian.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupAsian();
			}
			else if (Global.cityID == 6 && autoOvenBBQ.autoOvenUnlockInfoPopupBBQ.activeSelf)
			{
				DisableAutoOvenUnlockInfoPopupBBQ();
			}
			else if (Global.cityID == 7 && autoCookerBreakFast.autoCookerUnlockInfoPopupBreakFast.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupBreakFast();
			}
			else if (Global.cityID == 9 && autoCookerIceCream.autoCookerUnlockInfoPopupIceCream.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupIceCream();
			}
			else if (Global.cityID == 10 && autoCookerBubbleTea.autoCookerUnlockInfoPopupBubbleTea.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupBubbleTea();
			}
			else if (Global.cityID == 12 && autoCookerAlpine.autoCookerUnlockInfoPopupAlpine.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupAlpine();
			}
			else if (Global.cityID == 13 && autoCookerTapas.autoCookerUnlockInfoPopupTapas.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupTapas();
			}
			else if (Global.cityID == 14 && autoCookerSpaceStreet.autoCookerUnlockInfoPopupSpaceStreet.activeSelf)
			{
				DisableAutoCookerUnlockInfoPopupSpaceStreet();
			}
			else if (InAppPurchaseScript.instance.thanksGivingEvent.thanksGivingOfferPopUp.activeSelf)
			{
				InAppPurchaseScript.instance.thanksGivingEvent.DisableThanksGivingPopUp();
			}
			else if (InAppPurchaseScript.instance.thanksGivingEvent.cyberMondayOfferPopUp.activeSelf)
			{
				InAppPurchaseScript.instance.thanksGivingEvent.DisableCyberMondayPopUp();
			}
			else
			{
				// This is reached only when no popup matched, and it leaves for level selection
				// without animation.
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				MenuSystem.instance.changeState(StateID.LevelSelectionState, false);
			}
		}
	}

	public override void OnExit()
	{
		// Disabling the component stops Update, so the Escape key and the challenge timer are no
		// longer handled once the screen is left.
		base.enabled = false;
		upgradeScreen.transform.parent.gameObject.SetActive(false);
		upgradeScreen.SetActive(false);
		isUpgradeAppliance = false;
		// Rebind puts the upgrade screen's animator back in its default state, so the next opening
		// starts from the start.
		upgradeScreen.GetComponent<Animator>().Rebind();
		isUpgradeAppliance = false;
		isUpgradeProductOrIngredient = false;
		// The two checks use opposite values of isPlayButtonClicked, so at most one of the two
		// lists is shown again, and only if its reference is set.
		if (NormalLevelselection != null && CitySelectionState.isPlayButtonClicked)
		{
			NormalLevelselection.transform.parent.gameObject.SetActive(true);
			NormalLevelselection.SetActive(true);
		}
		if (ChallengeLevelSelection != null && !CitySelectionState.isPlayButtonClicked)
		{
			ChallengeLevelSelection.transform.parent.gameObject.SetActive(true);
			ChallengeLevelSelection.SetActive(true);
		}
	}

	private void Update()
	{
		// When the remaining-time string is empty or null, the timer label keeps its last text.
		if (!string.IsNullOrEmpty(LevelSelection.challengeTimeRemaining))
		{
			upgradeStateChallangerTimer.text = LevelSelection.challengeTimeRemaining;
		}
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			OnBack();
		}
	}

	/// <summary>
	/// Shows the chosen tab and hides the others. enableButtons and disableButtons are indexed with
	/// the same i as upgradeCategory.buttons, so they need at least as many entries.
	/// </summary>
	private void SelectCategory(int buttonIndex)
	{
		categoryID = buttonIndex;
		for (int i = 0; i < upgradeCategory.buttons.Length; i++)
		{
			if (i == buttonIndex)
			{
				upgradeCategory.buttons[i].SetActive(true);
				enableButtons.buttons[i].SetActive(true);
				disableButtons.buttons[i].SetActive(false);
			}
			else
			{
				upgradeCategory.buttons[i].SetActive(false);
				enableButtons.buttons[i].SetActive(false);
				disableButtons.buttons[i].SetActive(true);
			}
		}
		// Only indices 0 and 1 set newScreenTab. Any other index keeps the previous tab name for
		// the layout decision below.
		if (buttonIndex == 0)
		{
			Global.newScreenTab = "EquipmentsTab";
			isUpgradeProductOrIngredient = false;
		}
		else if (buttonIndex == 1)
		{
			Global.newScreenTab = "IngredientsTab";
			isUpgradeAppliance = false;
		}
		AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.upgrade_screen_shown);
		// The ingredient grid is laid out again only when no ingredient purchase has set the flag.
		// After a purchase it keeps its current size and position.
		if (Global.newScreenTab.Equals("IngredientsTab") && !isUpgradeProductOrIngredient)
		{
			int activeCount = 0;
			int itemWidth = 210;
			int childCount = ingredientsGrid.transform.childCount;
			for (int i = 0; i < childCount; i++)
			{
				if (ingredientsGrid.transform.GetChild(i).gameObject.activeSelf)
				{
					activeCount++;
				}
			}
			// Example: 5 active children give a width of 5 × 210 = 1050 at a fixed height of 300,
			// and the position goes back to ingredientsGridPos.
			float gridWidth = (float)activeCount * (float)itemWidth;
			ingredientsGrid.sizeDelta = new Vector2(gridWidth, 300f);
			ingredientsGrid.localPosition = ingredientsGridPos;
		}
		else if (!isUpgradeAppliance)
		{
			int activeApplianceCount = 0;
			int applianceWidth = 210;
			int applianceChildCount = appliancesGrid.transform.childCount;
			for (int j = 0; j < applianceChildCount; j++)
			{
				if (appliancesGrid.transform.GetChild(j).gameObject.activeSelf)
				{
					activeApplianceCount++;
				}
			}
			int inactiveApplianceCount = applianceChildCount - activeApplianceCount;
			// Half a slot is taken off per hidden appliance. 210 / 2 is integer division and gives
			// 105. Example: 8 children with 6 active leave 2 hidden, so x = appliancesGridPos.x −
			// 210 and the width is 6 × 210 = 1260.
			float gridX = appliancesGridPos.x - (float)(inactiveApplianceCount * (applianceWidth / 2));
			float applianceGridWidth = (float)activeApplianceCount * (float)applianceWidth;
			appliancesGrid.sizeDelta = new Vector2(applianceGridWidth, 300f);
			appliancesGrid.localPosition = new Vector3(gridX, appliancesGrid.localPosition.y, appliancesGrid.localPosition.z);
		}
	}

	public void OnClickUpgradeType(int buttonIndex)
	{
		// During onboarding the tap does nothing. During a pending level-up it only plays the
		// disabled sound and leaves the tab as it is.
		if (!OnBoarding.instance.onBoardingPlaying)
		{
			if (Global.isPlayerLevelUp)
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
			}
			else
			{
				SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
				SelectCategory(buttonIndex);
			}
		}
	}

	/// <summary>
	/// Checks the spend-related achievements in both achievement systems against the running
	/// totals. It must run after Global.totalCoinsSpent and totalGemsSpent have been updated.
	/// </summary>
	private void CheckAchievement()
	{
		CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend20Gems);
		CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend50Gems);
		CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spend10000CoinsOnUpgrades);
		CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.spent50000CoinsOnUpgrades);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend50Gems);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend10000CoinsOnUpgrades);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spend25000CoinsOnUpgrades);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.spent50000CoinsOnUpgrades);
		CustomAchievementsManager.instance.CheckAchievements(CustomAchievementsIDs.Spend2000diamonds);
		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Spend2000diamonds);
	}

	public void OnIngredientsBuyClick(int id)
	{
		isUpgradeProductOrIngredient = true;
		IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[id];
		int upgradeLevel = ingredientUpgrade.upgradeLevel;
		// Cost and XP are read at upgradeLevel + 1, the next level. Each array therefore needs an
		// entry one past the current level.
		int coinCost = ingredientUpgrade.upgradeCostCoins[upgradeLevel + 1];
		int gemCost = ingredientUpgrade.upgradeCostGolds[upgradeLevel + 1];
		// Coins are checked before gems, so when both are short only the coin popup shows. storeID
		// records which currency ran out: 0 for coins, 1 for gems.
		if (GameManager.TC < coinCost)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughCoins"), true, 0);
			storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 0;
			Global.ctaSource = ingredientUpgrade.ingredientName + "_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else if (GameManager.TG < gemCost)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			Global.ctaSource = ingredientUpgrade.ingredientName + "_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			// Both currencies are taken only after both checks have passed, so a failed attempt
			// takes nothing.
			GameManager.TC -= coinCost;
			GameManager.TG -= gemCost;
			// Missions are checked again only in city 3.
			if (Global.cityID == 3)
			{
				MissionSystemManager.instance.CheckMissions();
			}
			Global.totalCoinsSpent += coinCost;
			Global.totalGemsSpent += gemCost;
			CheckAchievement();
			// XP is added before CalculatePlayerExperience runs, and Global.isPlayerLevelUp is
			// read further down.
			PlayerExperience.PX += ingredientUpgrade.xpRewarded[upgradeLevel + 1];
			Global.totalXPEarned += ingredientUpgrade.xpRewarded[upgradeLevel + 1];
			PlayerExperience.CalculatePlayerExperience();
			// City 0 stores its levels in ingredientUpgradeLevel. Other cities use row cityID − 1
			// of newCitiesIngredientUpgradeLevel, so cityID 4 writes row 3.
			if (Global.cityID == 0)
			{
				UpgradeManager.ingredientUpgradeLevel[id]++;
				if (UpgradeManager.ingredientUpgradeLevel[id] > 2)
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
				UpgradeManager.newCitiesIngredientUpgradeLevel[Global.cityID - 1, id]++;
				if (UpgradeManager.newCitiesIngredientUpgradeLevel[Global.cityID - 1, id] > 2)
				{
					SoundManager.instance.purchasePitch = false;
				}
				else
				{
					SoundManager.instance.purchasePitch = false;
				}
			}
			// The levels are applied to the city's data and saved before the totals and the
			// treasury display are refreshed.
			UpgradeManager.UpdateUpgradeLevelIngredients(Global.cityID);
			UpgradeManager.SaveUpgradeLevel();
			CalculateTotalUpgradesNumber();
			// XP particles fly from the item's xpObject to the HUD target. The item details are
			// always read from ingredientUpgradeDetails[0], whatever the city.
			GenerateCollectableCoins.instance.GenerateXP(ingredientUpgrade.xpRewarded[upgradeLevel + 1], ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].xpObject.position, xpHUDTargetPos.position);
			MainMenuState.instance.UpdateTreasury();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			Global.sinkType = "Ingredient Upgrade";
			Global.gcSunk = coinCost.ToString();
			Global.pcSunk = gemCost.ToString();
			Global.gcSunkDouble = (double)coinCost;
			Global.pcSunkDouble = (double)gemCost;
			// The analytics name is "Loc" plus cityID + 1, then the ingredient name and level.
			// cityID 2 with ingredient X at level 3 gives "Loc3_X_Lev3". Any cityID above 23 keeps
			// the previous upgradeName. These names read ingredientUpgrade.upgradeLevel again
			// instead of the local copy taken before the purchase.
			switch (Global.cityID)
			{
			case 0:
				Global.upgradeName = "Loc1_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 1:
				Global.upgradeName = "Loc2_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 2:
				Global.upgradeName = "Loc3_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 3:
				Global.upgradeName = "Loc4_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 4:
				Global.upgradeName = "Loc5_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 5:
				Global.upgradeName = "Loc6_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 6:
				Global.upgradeName = "Loc7_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 7:
				Global.upgradeName = "Loc8_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 8:
				Global.upgradeName = "Loc9_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 9:
				Global.upgradeName = "Loc10_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 10:
				Global.upgradeName = "Loc11_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 11:
				Global.upgradeName = "Loc12_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 12:
				Global.upgradeName = "Loc13_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 13:
				Global.upgradeName = "Loc14_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 14:
				Global.upgradeName = "Loc15_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 15:
				Global.upgradeName = "Loc16_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 16:
				Global.upgradeName = "Loc17_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 17:
				Global.upgradeName = "Loc18_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 18:
				Global.upgradeName = "Loc19_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 19:
				Global.upgradeName = "Loc20_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 20:
				Global.upgradeName = "Loc21_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 21:
				Global.upgradeName = "Loc22_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 22:
				Global.upgradeName = "Loc23_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			case 23:
				Global.upgradeName = "Loc24_" + ingredientUpgrade.ingredientName + "_Lev" + ingredientUpgrade.upgradeLevel;
				break;
			}
			Global.itemCurrentUpgradeLevel = ingredientUpgrade.upgradeLevel;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			// The level-up screen runs as a coroutine on this component, so it stops if the
			// component's GameObject is deactivated.
			if (Global.isPlayerLevelUp)
			{
				StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
			// After an upgrade, the last child of the item's info panel is hidden, but only in
			// some cities. City 0 does this for ids 2 and up, city 1 for any id whose child is
			// still active, and cities 7 and 8 for ids 3 and up. All other cities leave the panel
			// as it is.
			switch (Global.cityID)
			{
			case 0:
				if (id >= 2 && ingredientUpgrade.upgradeLevel != 0)
				{
					ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
				break;
			case 1:
			{
				GameObject lastChild = ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.childCount - 1).gameObject;
				if (ingredientUpgrade.upgradeLevel != 0 && lastChild.activeSelf)
				{
					lastChild.SetActive(false);
				}
				break;
			}
			case 7:
				if (ingredientUpgrade.upgradeLevel != 0 && id >= 3)
				{
					ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
				break;
			case 8:
				if (ingredientUpgrade.upgradeLevel != 0 && id >= 3)
				{
					ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
				break;
			}
			// Stop before Play restarts the upgrade effect even if it is still playing from an
			// earlier purchase.
			ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].upgradeEffect.Stop();
			ingredientUpgradeDetails[0].upgradeDetailsForIngredients[id].upgradeEffect.Play();
			SoundManager.instance.PlaySFX(SoundState.SFX_TRUCK_POOF);
			// The upgrade items are refreshed last, after levels, currencies and effects have all
			// been updated.
			UpdateUpgradeItems();
		}
	}
}
