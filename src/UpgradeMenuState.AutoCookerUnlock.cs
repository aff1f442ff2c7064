/*
 * Buys the automatic cooker, or for BBQ the oven, for each restaurant location from the upgrade
 * menu, and saves per-location timer start values. Every Unlock method follows the same pattern:
 * it compares GameManager.TG with a fixed cost. If the cost isn't met, it shows the localized
 * "notEnoughGems" popup and prepares the store fields. Otherwise it deducts the cost, fills the
 * shared Global spend fields and sends a currency_sunk event, sets the location's purchased and
 * enabled flags, hides the timer and price objects, adds XP, plays effects and refreshes the menu.
 * ResetGrid hides upgrade highlights and grid children, and the SaveDate methods each write one
 * PlayerPrefs string.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState
{
	/// <summary>
	/// Costs 15 and grants 100 XP. With GameManager.TG at 20 the else branch runs and leaves 5. At
	/// exactly 15 the test 15 &lt; 15 is false, so the purchase still goes through and leaves 0. At
	/// 14 only the popup path runs and nothing is deducted. Pasta reads its UI objects straight
	/// from fields on this class, where the other locations go through a per-location holder such
	/// as autoCookerTexMex.
	/// </summary>
	public void UnlockAutoCookerForPasta()
	{
		// The one cost value feeds the deduction, both analytics spend fields and totalGemsSpent,
		// so changing the price here updates all of them together.
		int num = 15;
		int xpAmount = 100;
		// Strict less-than, so a balance exactly equal to the cost is enough to buy.
		if (GameManager.TG < num)
		{
			// This path leaves every balance, flag and XP value untouched; it only shows the popup
			// and enables the store OK button.
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			// storeID 1 and the ctaSource tag are left in shared state for whatever code acts on
			// the store button; each location writes its own ctaSource string.
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCooker_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			// The deduction comes before any flag or UI change, so UpdateTreasury further down
			// already sees the reduced value.
			GameManager.TG -= num;
			// SendAnalyticsEvent below receives only an event name, so this method supplies the
			// spend details through these Global fields. All of them must be assigned before that
			// call.
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			// The other currency pair is zeroed explicitly so values left over from an earlier
			// spend don't appear alongside this one.
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			// Location tag for this purchase, with upgrade level 0 since the cooker has no levels
			// in this flow.
			global::Global.upgradeName = "Loc1_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Both flags go true together; the enabled flag is then passed to SetUIForAutoCooker,
			// so that call always receives true here.
			global::Global.isAutoCookerPurchased = true;
			global::Global.isAutoCookerEnabledForPasta = true;
			// Hides the countdown and price objects so the bought item no longer shows as
			// purchasable.
			this.timerObject.SetActive(false);
			this.autoCookerGemCost.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForPasta);
			// SetAsFirstSibling moves the panel to index 0 under its parent, which in Unity UI
			// draws it beneath its siblings; it is skipped when the panel is inactive.
			if (this.autoCookerPanel.activeSelf)
			{
				this.autoCookerPanel.transform.SetAsFirstSibling();
			}
			// The spend total is raised before CheckAchievement runs, so any check on this total
			// includes the current purchase.
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			// Lifetime XP and PlayerExperience.PX both grow by xpAmount (100 here), then
			// CalculatePlayerExperience recomputes from the new PX.
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			// If the unlock info popup is open, its timer is hidden,
			// isOnceAutocookerCloseSoundPlayed is set, and the popup is closed 0.5 s later. XP
			// particles then start from the popup's XP anchor; otherwise they start from the
			// panel's anchor.
			if (this.autoCookerUnlockInfoPopup.activeSelf)
			{
				this.timerObjectUnlockInfoPopup.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// Invoke finds the method by its string name at runtime, so renaming
				// DisableAutoCookerUnlockInfoPopup without updating this string stops the popup
				// from closing, with no compile error.
				base.Invoke("DisableAutoCookerUnlockInfoPopup", 0.5f);
				// The first argument is the same literal 20 in every branch and every location,
				// whatever xpAmount is.
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerUnlockInfoPopupXPObj.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerXPObj.position, this.xpHUDTargetPos.position);
			}
			// Refreshes the upgrade list after the flags are set, so it reflects the new purchase.
			this.UpdateUpgradeItems();
			// Checked only after XP has been added and recalculated. The coroutine runs on this
			// component, so it stops if this GameObject is deactivated.
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 30 and grants 200 XP; with GameManager.TG at 45 the balance becomes 15. The UI objects
	/// live on the autoCookerTexMex holder, and the analytics tag is "Loc3_AutoCooker".
	/// </summary>
	public void UnlockAutoCookerForTexMex()
	{
		int num = 30;
		int xpAmount = 200;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerTexMex_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc3_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// The flags for this location carry the Maxicon suffix. Code reading TexMex purchase
			// state must use these exact names.
			global::Global.isAutoCookerPurchasedForMaxicon = true;
			global::Global.isAutoCookerEnabledForMaxicon = true;
			this.autoCookerTexMex.timerObjectTexMex.SetActive(false);
			this.autoCookerTexMex.autoCookerGemCostTexMex.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForMaxicon);
			// Panel is sent to the back only while active, as in the other locations.
			if (this.autoCookerTexMex.autoCookerPanelTexMex.activeSelf)
			{
				this.autoCookerTexMex.autoCookerPanelTexMex.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerTexMex.autoCookerUnlockInfoPopupTexMex.activeSelf)
			{
				this.autoCookerTexMex.timerObjectUnlockInfoPopupTexMex.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupTexMex exactly for the
				// delayed close to run.
				base.Invoke("DisableAutoCookerUnlockInfoPopupTexMex", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerTexMex.autoCookerUnlockInfoPopupXPObjTexMex.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerTexMex.autoCookerXPObjTexMex.position, this.xpHUDTargetPos.position);
			}
			// Refresh after state changes; the level-up check follows, as in Pasta.
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 20 and grants 200 XP, tagged "Loc15_AutoCooker"; the UI objects come from the
	/// autoCookerSpaceStreet holder. A balance of 20 is enough and leaves 0.
	/// </summary>
	public void UnlockAutoCookerForSpaceStreet()
	{
		int num = 20;
		int xpAmount = 200;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerSpaceStreet_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc15_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Purchased and enabled flags for this location; the enabled one drives
			// SetUIForAutoCooker just below.
			global::Global.isAutoCookerPurchasedForSpaceStreet = true;
			global::Global.isAutoCookerEnabledForSpaceStreet = true;
			this.autoCookerSpaceStreet.timerObjectSpaceStreet.SetActive(false);
			this.autoCookerSpaceStreet.autoCookerGemCostSpaceStreet.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForSpaceStreet);
			if (this.autoCookerSpaceStreet.autoCookerPanelSpaceStreet.activeSelf)
			{
				this.autoCookerSpaceStreet.autoCookerPanelSpaceStreet.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerSpaceStreet.autoCookerUnlockInfoPopupSpaceStreet.activeSelf)
			{
				this.autoCookerSpaceStreet.timerObjectUnlockInfoPopupSpaceStreet.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// Delayed close by method name; it must match
				// DisableAutoCookerUnlockInfoPopupSpaceStreet.
				base.Invoke("DisableAutoCookerUnlockInfoPopupSpaceStreet", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerSpaceStreet.autoCookerUnlockInfoPopupXPObjSpaceStreet.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerSpaceStreet.autoCookerXPObjSpaceStreet.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 30 and grants 200 XP, tagged "Loc6_AutoCooker". Unlike the other cooker unlocks, it
	/// also hides asianAutoCookerNotifyIcon. When the info popup is open, it may also hide the
	/// first availability indicator.
	/// </summary>
	public void UnlockAutoCookerForAsian()
	{
		int num = 30;
		int xpAmount = 200;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerAsian_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc6_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			global::Global.isAutoCookerPurchasedForAsian = true;
			global::Global.isAutoCookerEnabledForAsian = true;
			this.autoCookerAsian.timerObjectAsian.SetActive(false);
			this.autoCookerAsian.autoCookerGemCostAsian.SetActive(false);
			// The notification icon is hidden on every successful purchase, whether or not the
			// info popup is open.
			this.asianAutoCookerNotifyIcon.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForAsian);
			if (this.autoCookerAsian.autoCookerPanelAsian.activeSelf)
			{
				this.autoCookerAsian.autoCookerPanelAsian.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerAsian.autoCookerUnlockInfoPopupAsian.activeSelf)
			{
				this.autoCookerAsian.timerObjectUnlockInfoPopupAsian.SetActive(false);
				// Only inside the popup branch: when availableKitchenItems is 0 the first
				// availability indicator is hidden. With a count of 2 it stays visible.
				// UnlockAutoOvenForBBQ is the method in this file that lowers this counter.
				if (availableKitchenItems == 0)
				{
					this.availabilityIndicators.indicators[0].SetActive(false);
				}
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupAsian.
				base.Invoke("DisableAutoCookerUnlockInfoPopupAsian", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerAsian.autoCookerUnlockInfoPopupXPObjAsian.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerAsian.autoCookerXPObjAsian.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 15 and grants 125 XP, tagged "Loc7_AutoOven". It differs from the cooker unlocks in
	/// three ways. It lowers availableKitchenItems. It refreshes with UpdateApplianceUI instead of
	/// UpdateUpgradeItems. That refresh happens after the level-up check, not before.
	/// </summary>
	public void UnlockAutoOvenForBBQ()
	{
		int num = 15;
		int xpAmount = 125;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoOvenBBQ_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc7_AutoOven";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Oven flags rather than cooker flags; SetUIForAutoCooker still handles the UI, taking
			// the oven's enabled flag.
			global::Global.isAutoOvenPurchasedForBBQ = true;
			global::Global.isAutoOvenEnabledForBBQ = true;
			// Lowered by one on each successful call; UnlockAutoCookerForAsian compares this
			// counter with 0 to decide whether to hide indicator 0.
			availableKitchenItems--;
			this.autoOvenBBQ.timerObjectBBQ.SetActive(false);
			this.autoOvenBBQ.autoOvenGemCostBBQ.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoOvenEnabledForBBQ);
			if (this.autoOvenBBQ.autoOvenPanel.activeSelf)
			{
				this.autoOvenBBQ.autoOvenPanel.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoOvenBBQ.autoOvenUnlockInfoPopupBBQ.activeSelf)
			{
				this.autoOvenBBQ.timerObjectUnlockInfoPopupBBQ.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoOvenUnlockInfoPopupBBQ.
				base.Invoke("DisableAutoOvenUnlockInfoPopupBBQ", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoOvenBBQ.autoOvenUnlockInfoPopupXPObjBBQ.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoOvenBBQ.autoOvenXPObjBBQ.position, this.xpHUDTargetPos.position);
			}
			// The level-up coroutine is started before the appliance UI refresh.
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
			// Appliance refresh instead of UpdateUpgradeItems, and the last step of the purchase.
			this.UpdateApplianceUI();
		}
	}

	/// <summary>
	/// Costs 50 and grants 400 XP, the highest cost in this file, tagged "Loc8_AutoCooker". A
	/// balance of 49 takes the popup path; 50 leaves 0.
	/// </summary>
	public void UnlockAutoCookerForBreakFast()
	{
		int num = 50;
		int xpAmount = 400;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerBreakfast_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc8_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// The purchased flag uses "BreakFast" and the enabled flag "Breakfast"; both names
			// must be used exactly as written.
			global::Global.isAutoCookerPurchasedForBreakFast = true;
			global::Global.isAutoCookerEnabledForBreakfast = true;
			this.autoCookerBreakFast.timerObjectBreakFast.SetActive(false);
			this.autoCookerBreakFast.autoCookerGemCostBreakFast.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForBreakfast);
			if (this.autoCookerBreakFast.autoCookerPanelBreakFast.activeSelf)
			{
				this.autoCookerBreakFast.autoCookerPanelBreakFast.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerBreakFast.autoCookerUnlockInfoPopupBreakFast.activeSelf)
			{
				this.autoCookerBreakFast.timerObjectUnlockInfoPopupBreakFast.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupBreakFast.
				base.Invoke("DisableAutoCookerUnlockInfoPopupBreakFast", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerBreakFast.autoCookerUnlockInfoPopupXPObjBreakFast.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerBreakFast.autoCookerXPObjBreakFast.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 30 and grants 600 XP, tagged "Loc10_AutoCooker"; the UI objects come from the
	/// autoCookerIceCream holder.
	/// </summary>
	public void UnlockAutoCookerForIceCream()
	{
		int num = 30;
		int xpAmount = 600;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerIceCream_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc10_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// The enabled flag set here is what the following SetUIForAutoCooker call receives.
			global::Global.isAutoCookerPurchasedForIceCream = true;
			global::Global.isAutoCookerEnabledForIceCream = true;
			this.autoCookerIceCream.timerObjectIceCream.SetActive(false);
			this.autoCookerIceCream.autoCookerGemCostIceCream.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForIceCream);
			if (this.autoCookerIceCream.autoCookerPanelIceCream.activeSelf)
			{
				this.autoCookerIceCream.autoCookerPanelIceCream.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerIceCream.autoCookerUnlockInfoPopupIceCream.activeSelf)
			{
				this.autoCookerIceCream.timerObjectUnlockInfoPopupIceCream.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupIceCream.
				base.Invoke("DisableAutoCookerUnlockInfoPopupIceCream", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerIceCream.autoCookerUnlockInfoPopupXPObjIceCream.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerIceCream.autoCookerXPObjIceCream.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 40 and grants 600 XP, tagged "Loc11_AutoCooker"; with GameManager.TG at 100 the
	/// balance becomes 60.
	/// </summary>
	public void UnlockAutoCookerForBubbleTea()
	{
		int num = 40;
		int xpAmount = 600;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerBubbleTea_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc11_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Purchased and enabled flags for this location are both set true together.
			global::Global.isAutoCookerPurchasedForBubbleTea = true;
			global::Global.isAutoCookerEnabledForBubbleTea = true;
			this.autoCookerBubbleTea.timerObjectBubbleTea.SetActive(false);
			this.autoCookerBubbleTea.autoCookerGemCostBubbleTea.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForBubbleTea);
			if (this.autoCookerBubbleTea.autoCookerPanelBubbleTea.activeSelf)
			{
				this.autoCookerBubbleTea.autoCookerPanelBubbleTea.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerBubbleTea.autoCookerUnlockInfoPopupBubbleTea.activeSelf)
			{
				this.autoCookerBubbleTea.timerObjectUnlockInfoPopupBubbleTea.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupBubbleTea.
				base.Invoke("DisableAutoCookerUnlockInfoPopupBubbleTea", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerBubbleTea.autoCookerUnlockInfoPopupXPObjBubbleTea.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerBubbleTea.autoCookerXPObjBubbleTea.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 30 and grants 600 XP, tagged "Loc13_AutoCooker"; the UI objects come from the
	/// autoCookerAlpine holder.
	/// </summary>
	public void UnlockAutoCookerForAlpine()
	{
		int num = 30;
		int xpAmount = 600;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerBubbleTea_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc13_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Purchased and enabled flags for this location are both set true together.
			global::Global.isAutoCookerPurchasedForAlpine = true;
			global::Global.isAutoCookerEnabledForAlpine = true;
			this.autoCookerAlpine.timerObjectAlpine.SetActive(false);
			this.autoCookerAlpine.autoCookerGemCostAlpine.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForAlpine);
			if (this.autoCookerAlpine.autoCookerPanelAlpine.activeSelf)
			{
				this.autoCookerAlpine.autoCookerPanelAlpine.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerAlpine.autoCookerUnlockInfoPopupAlpine.activeSelf)
			{
				this.autoCookerAlpine.timerObjectUnlockInfoPopupAlpine.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupAlpine.
				base.Invoke("DisableAutoCookerUnlockInfoPopupAlpine", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerAlpine.autoCookerUnlockInfoPopupXPObjAlpine.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerAlpine.autoCookerXPObjAlpine.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Costs 40 and grants 600 XP, tagged "Loc14_AutoCooker"; a balance of 39 shows the popup and
	/// changes nothing else.
	/// </summary>
	public void UnlockAutoCookerForTapas()
	{
		int num = 40;
		int xpAmount = 600;
		if (GameManager.TG < num)
		{
			MainMenuState.instance.DisplayTextPopUp(true, Localization.Get("notEnoughGems"), true, 0);
			this.storeOkButton.SetActive(true);
			CitySelectionState.instance.storeID = 1;
			global::Global.ctaSource = "AutoCookerTapas_";
			SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP_DISABLE);
		}
		else
		{
			GameManager.TG -= num;
			global::Global.sinkType = "AutoCooker Purchase";
			global::Global.pcSunk = num.ToString();
			global::Global.gcSunk = "0";
			global::Global.gcSunkDouble = 0.0;
			global::Global.pcSunkDouble = (double)num;
			global::Global.upgradeName = "Loc14_AutoCooker";
			global::Global.itemCurrentUpgradeLevel = 0;
			AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury();
			// Purchased and enabled flags for this location are both set true together.
			global::Global.isAutoCookerPurchasedForTapas = true;
			global::Global.isAutoCookerEnabledForTapas = true;
			this.autoCookerTapas.timerObjectTapas.SetActive(false);
			this.autoCookerTapas.autoCookerGemCostTapas.SetActive(false);
			this.SetUIForAutoCooker(global::Global.isAutoCookerEnabledForTapas);
			if (this.autoCookerTapas.autoCookerPanelTapas.activeSelf)
			{
				this.autoCookerTapas.autoCookerPanelTapas.transform.SetAsFirstSibling();
			}
			global::Global.totalGemsSpent += num;
			CheckAchievement();
			global::Global.totalXPEarned += xpAmount;
			PlayerExperience.PX += xpAmount;
			PlayerExperience.CalculatePlayerExperience();
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_PURCHASE_SUCCESS);
			if (this.autoCookerTapas.autoCookerUnlockInfoPopupTapas.activeSelf)
			{
				this.autoCookerTapas.timerObjectUnlockInfoPopupTapas.SetActive(false);
				isOnceAutocookerCloseSoundPlayed = true;
				// The string must match DisableAutoCookerUnlockInfoPopupTapas.
				base.Invoke("DisableAutoCookerUnlockInfoPopupTapas", 0.5f);
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerTapas.autoCookerUnlockInfoPopupXPObjTapas.position, this.xpHUDTargetPos.position);
			}
			else
			{
				GenerateCollectableCoins.instance.GenerateXP(20, this.autoCookerTapas.autoCookerXPObjTapas.position, this.xpHUDTargetPos.position);
			}
			this.UpdateUpgradeItems();
			if (global::Global.isPlayerLevelUp)
			{
				base.StartCoroutine(MainMenuState.instance.ShowPlayerLevelUp());
			}
		}
	}

	/// <summary>
	/// Hides the upgrade display: highlights and level indicators for ingredients, products and
	/// kitchen, then every direct child of the two grids. It reads only element [0] of each details
	/// array, so each array must hold at least one element or indexing throws. Empty inner arrays
	/// just skip their loops.
	/// </summary>
	private void ResetGrid()
	{
		for (int i = 0; i < this.ingredientUpgradeDetails[0].upgradeDetailsForIngredients.Length; i++)
		{
			this.ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].highLight.SetActive(false);
			for (int j = 0; j < this.ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeLevelIndicator.Length; j++)
			{
				// The indicator's parent is deactivated as well as the indicator itself, so the
				// whole indicator slot disappears, not only its fill.
				this.ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeLevelIndicator[j].transform.parent.gameObject.SetActive(false);
				this.ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeLevelIndicator[j].SetActive(false);
			}
		}
		for (int k = 0; k < this.productUpgradeDetails[0].upgradeDetailsForProduct.Length; k++)
		{
			this.productUpgradeDetails[0].upgradeDetailsForProduct[k].highLight.SetActive(false);
			for (int l = 0; l < this.productUpgradeDetails[0].upgradeDetailsForProduct[k].upgradeLevelIndicator.Length; l++)
			{
				this.productUpgradeDetails[0].upgradeDetailsForProduct[k].upgradeLevelIndicator[l].transform.parent.gameObject.SetActive(false);
				this.productUpgradeDetails[0].upgradeDetailsForProduct[k].upgradeLevelIndicator[l].SetActive(false);
			}
		}
		for (int m = 0; m < this.kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Length; m++)
		{
			this.kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].highLight.SetActive(false);
			for (int n = 0; n < this.kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].upgradeLevelIndicator.Length; n++)
			{
				this.kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].upgradeLevelIndicator[n].transform.parent.gameObject.SetActive(false);
				this.kitchenUpgradeDetails[0].upgradeDetailsForKitchen[m].upgradeLevelIndicator[n].SetActive(false);
			}
		}
		// Only direct children are deactivated; deeper objects keep their own active flag and are
		// hidden because their parent is inactive.
		for (int num = 0; num < this.appliancesGrid.childCount; num++)
		{
			this.appliancesGrid.GetChild(num).gameObject.SetActive(false);
		}
		for (int num2 = 0; num2 < this.ingredientsGrid.childCount; num2++)
		{
			this.ingredientsGrid.GetChild(num2).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the Pasta start value under a key with no location suffix. The text comes from the
	/// field's ToString, so code reading it back must parse that same format under this exact key.
	/// </summary>
	private void SaveDate()
	{
		PlayerPrefs.SetString("startDateAutoCookerTimer", this.startDateAutoCookerAvailableForPasta.ToString());
	}

	/// <summary>
	/// Overwrites any earlier value under this key. PlayerPrefs changes reach disk only when Unity
	/// saves them, for example through PlayerPrefs.Save or a normal quit.
	/// </summary>
	private void SaveDateTexMex()
	{
		PlayerPrefs.SetString("startDateAutoCookerTimerTexMex", this.startDateAutoCookerAvailableForTexMex.ToString());
	}

	/// <summary>
	/// Same pattern as SaveDateTexMex, with a SpaceStreet key and field.
	/// </summary>
	private void SaveDateSpaceStreet()
	{
		PlayerPrefs.SetString("startDateAutoCookerTimerSpaceStreet", this.startDateAutoCookerAvailableForSpaceStreet.ToString());
	}

	/// <summary>
	/// Same pattern, with an Asian key and field.
	/// </summary>
	private void SaveDateAsian()
	{
		PlayerPrefs.SetString("startDateAutoCookerTimerAsian", this.startDateAutoCookerAvailableForAsian.ToString());
	}

	/// <summary>
	/// The key follows the oven naming, "startDateAutoOvenTimerBBQ", not the cooker pattern.
	/// </summary>
	private void SaveDateBBQ()
	{
		PlayerPrefs.SetString("startDateAutoOvenTimerBBQ", this.startDateAutoOvenAvailableForBBQ.ToString());
	}

	/// <summary>
	/// The key drops the word Timer ("startDateAutoCookerBreakFast"), so it doesn't follow the
	/// pattern of the earlier keys.
	/// </summary>
	private void SaveDateBreakFast()
	{
		PlayerPrefs.SetString("startDateAutoCookerBreakFast", this.startDateAutoCookerAvailableForBreakFast.ToString());
	}

	/// <summary>
	/// Here and in the next two methods the key is identical to the field name, unlike the earlier
	/// keys.
	/// </summary>
	private void SaveDateIceCream()
	{
		PlayerPrefs.SetString("startDateAutoCookerAvailableForIceCream", this.startDateAutoCookerAvailableForIceCream.ToString());
	}

	/// <summary>
	/// Same key-equals-field-name form as SaveDateIceCream.
	/// </summary>
	private void SaveDateBubbleTea()
	{
		PlayerPrefs.SetString("startDateAutoCookerAvailableForBubbleTea", this.startDateAutoCookerAvailableForBubbleTea.ToString());
	}

	/// <summary>
	/// Same key-equals-field-name form; any loader must use this exact string.
	/// </summary>
	private void SaveDateAlpine()
	{
		PlayerPrefs.SetString("startDateAutoCookerAvailableForAlpine", this.startDateAutoCookerAvailableForAlpine.ToString());
	}
}
