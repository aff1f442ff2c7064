/*
 * Refreshes the product upgrade panel for the city in Global.cityID. It makes one pass per row of
 * productUpgradeDetails[0].upgradeDetailsForProduct and reads each row's state from
 * UpgradeManager.productUpgradePerCity at the same index. For each row it sets visibility and the
 * localized name, then works out a per-city level cap. Below the cap it shows the upgrade view
 * (costs, button layout, sprite, info text, XP); at or above the cap it shows the maxed-out view.
 * Either way it decides whether to highlight the row, enable its animator and raise
 * availabilityIndicators.indicators[1] with a "!". Each highlighted row adds one to
 * availableIngredients, and after the loop several cities get extra fix-ups keyed to fixed product
 * indices.
 */
using UnityEngine;
using ArabicSupport;

public partial class UpgradeMenuState : MenuState {

	/// <summary>
	/// Needs Global.cityID set before the call.
	/// UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade must be at least as long
	/// as the row array, because the same index i is used for both. Each row's coin cost, gold
	/// cost, sprite and XP arrays must reach index upperBoundForUpgradeLevel, because the upgrade
	/// view reads them at itemUpgradeLevel+1.
	/// </summary>
	public void UpdateProductsUI(){
		// Only the first group, productUpgradeDetails[0], is read or written. The loop index i is
		// also the product index into the city's upgrade data, so the UI rows and the upgrade
		// entries must be in the same order.
		for (int i=0; i<productUpgradeDetails[0].upgradeDetailsForProduct.Length; i++)
		{
			// City 0 filters rows by item id before switching them on; every other city switches
			// all rows on unconditionally.
			if (Global.cityID == 0) {
				// Pudding, TwiceCookedPork and IPA Beer stay hidden in this city
				int tempInt = productUpgradeDetails [0].upgradeDetailsForProduct [i].id;
				// Ids other than the three listed are forced active. The listed ones are not
				// touched at all, so they keep whatever active state they already had rather than
				// being switched off here.
				if (tempInt != (int)ItemType.Pudding 
					&& tempInt != (int)ItemType.TwiceCookedPork 
					&& tempInt != (int)ItemType.IPABeer)
				{	
					productUpgradeDetails[0].upgradeDetailsForProduct[i].itemTransform.gameObject.SetActive(true);
				}
			}
			else {
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemTransform.gameObject.SetActive(true);
			}


			// This is an exact, case-sensitive string comparison on Global.oldLanguageSelected.
			// Any other value, including a different spelling or case, takes the plain localized
			// path.
			if(Global.oldLanguageSelected == "Arabic")
			{
				// The row name goes through Localization.Get first and then ArabicFixer.Fix, so
				// the label receives the reshaped right-to-left form of the localized text.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemLable.text = ArabicFixer.Fix(Localization.Get(productUpgradeDetails[0].upgradeDetailsForProduct[i].name), false, false);
				// Only a MiddleLeft label is flipped to MiddleRight; any other alignment is left
				// alone. The non-Arabic branch never flips it back, so a label switched once stays
				// right-aligned until something else resets it.
				if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemLable.alignment == TextAnchor.MiddleLeft)
					productUpgradeDetails[0].upgradeDetailsForProduct[i].itemLable.alignment = TextAnchor.MiddleRight;
			}
			else
			{
				// Non-Arabic path: plain Localization.Get of the row name, with the alignment left
				// as it is.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemLable.text = Localization.Get(productUpgradeDetails[0].upgradeDetailsForProduct[i].name);
			}

			// The upgrade entry for this row comes from the city table at the same index i. Its
			// level, costs, XP and unlock level drive everything below.
			ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i];
			// The current level serves two purposes: it is the number of lit level pips, and it is
			// the base for the next-level lookups at itemUpgradeLevel+1.
			int itemUpgradeLevel = tempProdUpgrade.upgradeLevel;
			// Used only to decide how many level-pip slots to show. It takes no part in choosing
			// between the upgrade view and the maxed-out view; upperBoundForUpgradeLevel does
			// that.
			int maxValForUpgradeLevel = tempProdUpgrade.maxUpgradeLevel;

			// The level at which the row counts as maxed out in this menu. It is 3 for most rows
			// and 2 for one product index that depends on the city; once itemUpgradeLevel reaches
			// it, the maxed-out view is shown.
			int upperBoundForUpgradeLevel=0;
			// Cities 1 to 5 cap product index 2 at level 2, and so do cities 11, 12 and 14 further
			// down; every other row in those cities caps at 3.
			if(Global.cityID == 1)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 2)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 3)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;

			}
			else if(Global.cityID == 4)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 5)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 6)
			{
				// Cities 6 and 7 put the lower cap on index 0 instead of index 2.
				if(i==0)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 7)
			{
				if(i==0)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 8)
			{
				// Cities 8 and 9 put the lower cap on index 3.
				if(i==3)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 9)
			{
				if(i==3)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 10)
			{
				// City 10 puts the lower cap on index 5.
				if(i==5)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 11)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 12)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 13)
			{
				// City 13 puts the lower cap on index 4.
				if(i==4)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else if(Global.cityID == 14)
			{
				if(i==2)
					upperBoundForUpgradeLevel=2;
				else
					upperBoundForUpgradeLevel=3;
			}
			else
			{
				// City 0, any negative id and every id above 14 land here, so all their rows cap
				// at 3 with no exception. For city 0 this includes index 5, even though the later
				// switches still treat that index specially.
				upperBoundForUpgradeLevel=3;
			}

			// City 2 only: moves the second child of product 2's itemInfo to y -36 when the fifth
			// child of that row's itemTransform is active, and to y -64 when it is not; x stays
			// -42. The check names index 2 directly rather than i, so it runs again on every pass
			// of the loop.
			if(Global.cityID == 2)
			{
                if (productUpgradeDetails[0].upgradeDetailsForProduct[2].itemTransform.transform.GetChild(4).gameObject.activeSelf)
                    productUpgradeDetails[0].upgradeDetailsForProduct[2].itemInfo.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector3(-42f, -36f, 0);
                else
                    productUpgradeDetails[0].upgradeDetailsForProduct[2].itemInfo.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition = new Vector3(-42f, -64f, 0);
			}

			// Upgrade view, taken while the level is below the cap. Example: at level 1 with cap
			// 3, the costs, sprite and XP at index 2 are shown along with the info string at index
			// 1. At level 3 the else branch shows the maxed-out view instead.
			if(itemUpgradeLevel < upperBoundForUpgradeLevel)
			{
				// Each button's position depends on the other currency's cost: finalCoinBtnPos is
				// set in the gold branch and finalGemBtnPos in the coin branch. A lone visible
				// button is therefore centred at x 0, and a pair sits side by side at x -35 and x
				// 43.2.
				Vector2 finalCoinBtnPos;
				Vector2 finalGemBtnPos;
				// A next-level coin cost of 0 hides the coin button. Example: with coins 500 and
				// gold 0, the coin button is shown and centred at (0,-90), while the hidden gold
				// button is still moved to (43.2,-90).
				if(tempProdUpgrade.upgradeCostCoins[itemUpgradeLevel+1] != 0)
				{
					// Writes the next-level coin cost with plain ToString, with no grouping or
					// other formatting.
					productUpgradeDetails[0].upgradeDetailsForProduct[i].coinForUpgrade.text = tempProdUpgrade.upgradeCostCoins[itemUpgradeLevel+1].ToString();
					productUpgradeDetails[0].upgradeDetailsForProduct[i].coinForUpgrade.transform.parent.gameObject.SetActive(true);
					finalGemBtnPos = new Vector2(43.2f, -90f);
				}
				else
				{
					// The button is hidden through the parent of the coin text, so the number and
					// its button disappear together.
					productUpgradeDetails[0].upgradeDetailsForProduct[i].coinForUpgrade.transform.parent.gameObject.SetActive(false);
					finalGemBtnPos = new Vector2(0, -90f);
				}

				// Same rule for the next-level gold cost. When both costs are nonzero, the coin
				// button goes to (-35,-90) and the gold button to (43.2,-90).
				if(tempProdUpgrade.upgradeCostGolds[itemUpgradeLevel+1] != 0)
				{
					productUpgradeDetails[0].upgradeDetailsForProduct[i].goldForUpgrade.text = tempProdUpgrade.upgradeCostGolds[itemUpgradeLevel+1].ToString();
					productUpgradeDetails[0].upgradeDetailsForProduct[i].goldForUpgrade.transform.parent.gameObject.SetActive(true);
					finalCoinBtnPos = new Vector2(-35f, -90f);
				}
				else
				{
					productUpgradeDetails[0].upgradeDetailsForProduct[i].goldForUpgrade.transform.parent.gameObject.SetActive(false);
					finalCoinBtnPos = new Vector2(0, -90f);
				}

				// The row shows the sprite for the level it would reach, so itemSprite needs an
				// entry at itemUpgradeLevel+1.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemImage.sprite = productUpgradeDetails[0].upgradeDetailsForProduct[i].itemSprite[itemUpgradeLevel+1];
				// Positions are written as localPosition on each text's parent, and they are
				// applied even to a button that was just hidden.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].coinForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = finalCoinBtnPos;
				productUpgradeDetails[0].upgradeDetailsForProduct[i].goldForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = finalGemBtnPos;

				// itemInfo's active state is read as earlier UI setup left it. When it is active,
				// the row is judged by whether the next upgrade is affordable. When it is
				// inactive, only the one city-specific product index is judged, by its unlock or
				// refill price, and every other row's highlight is left as it was.
				if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.activeSelf)
				{
					// Both next-level costs must fit: the coin cost against GameManager.TC and the
					// gold cost against GameManager.TG. A zero cost always passes, so a coin-only
					// upgrade depends on GameManager.TC alone.
					if((tempProdUpgrade.upgradeCostCoins[itemUpgradeLevel+1] <= GameManager.TC) && (tempProdUpgrade.upgradeCostGolds[itemUpgradeLevel+1] <= GameManager.TG))
					{
						// indicators[1] is only ever switched on in this method, never off. Once
						// any row qualifies, it stays visible through later rows and later calls.
						if(!availabilityIndicators.indicators[1].activeInHierarchy)
							availabilityIndicators.indicators[1].SetActive(true);
						
						// The second-to-last child of itemInfo is the marker that is toggled
						// together with the highlight. Its index is computed from childCount, so
						// adding a child at the end of itemInfo changes which object is hit.
						productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 2).gameObject.SetActive(true);
						productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
						// itemAnimator is optional per row; a row without one only gets its marker
						// and highlight toggled.
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
						// One increment per qualifying row. The counter is never reset or
						// decremented in this method, so repeated calls keep adding unless it is
						// zeroed before the call.
						availableIngredients++;
						// Writes "!" into the Text on the last child of indicators[1]; that child
						// must carry a UnityEngine.UI.Text for this to work.
						availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
					}
					else
					{
						// Unaffordable: the marker and highlight are switched off, which also
						// clears a highlight set on an earlier call.
						productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 2).gameObject.SetActive (false);
						productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
						{
							// The animator is rebound and then disabled, and only when the row has
							// one.
							productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
							productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
						}
					}
				}
				else
				{
					// Reached only when itemInfo is inactive. Each city handles at most one
					// product index, which for cities 1 to 14 is the same index that has the lower
					// level cap. All other rows, and cities 15 to 23, keep their previous
					// highlight and animator state.
					switch (Global.cityID) {
					// City 0, index 5: the row is available when entry 0 of the gold cost fits
					// GameManager.TG, or when Global.SI_2_Count is 0 and GameManager.TG covers
					// UpgradeManager.refillCostSI2 at the current level. The refill table is
					// indexed through tempProdUpgrade, the same entry the other cases reach
					// through productUpgradePerCity.
					case 0:
					{
						if(i == 5)
						{
							// Entry 0 of upgradeCostGolds is used here, not the next-level entry
							// read earlier. Example: an entry 0 of 20 with GameManager.TG at 25
							// qualifies straight away. With GameManager.TG at 10 it still
							// qualifies if the count is 0 and the refill cost at the current level
							// is 10 or less.
							if ((tempProdUpgrade.upgradeCostGolds [0] <= GameManager.TG) || ((Global.SI_2_Count == 0) && (GameManager.TG >= UpgradeManager.refillCostSI2 [tempProdUpgrade.upgradeLevel]))) {
								if (!availabilityIndicators.indicators [1].activeInHierarchy)
									availabilityIndicators.indicators [1].SetActive (true);
								// In this branch the marker is the last child of unlockLevelText
								// rather than a child of itemInfo, which is inactive here.
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								if (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemAnimator != null)
									productUpgradeDetails [0].upgradeDetailsForProduct [i].itemAnimator.enabled = true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text> ().text = "!";
							}
							else
							{
								// The unlock marker and highlight are cleared when neither the
								// unlock price nor the refill price fits, undoing any highlight
								// left by an earlier call.
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 1, index 2: the refill fallback applies only when
					// Global.ChocolateTruffleUnlocked is 0. It is priced from
					// UpgradeManager.refillCostChoclateTruffle at product 2's current level.
					case 1:
					{
						if(i == 2)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.ChocolateTruffleUnlocked == 0) && (GameManager.TG >= UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 2, index 2: the fallback applies when Global.ChurrosUnlocked is 0 and
					// is priced from UpgradeManager.refillCostChurros at product 2's level.
					case 2:
					{
						if(i == 2)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.ChurrosUnlocked == 0) && (GameManager.TG >= UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 3, index 2: the fallback is keyed on Global.DonutUnlocked being 0 and
					// priced from UpgradeManager.refillCostDonuts.
					case 3:
					{
						if(i == 2)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.DonutUnlocked == 0) && (GameManager.TG >= UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 4, index 2: the fallback is keyed on Global.CookiesUnlocked being 0 and
					// priced from UpgradeManager.refillCostCookies.
					case 4:
					{
						if(i == 2)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.CookiesUnlocked == 0) && (GameManager.TG >= UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 5, index 2: the fallback is keyed on Global.AsianPuddingCount being 0
					// and priced from UpgradeManager.refillCostAsianPudding.
					case 5:
					{
						if(i==2)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.AsianPuddingCount == 0) && (GameManager.TG >= UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 6, index 0: the fallback is keyed on Global.BBQKeyLimeCount being 0 and
					// priced from UpgradeManager.refillCostBBQ_KeyLime at product 0's level.
					case 6:
					{
						if(i == 0)
						{
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.BBQKeyLimeCount == 0) && (GameManager.TG >= UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;
					}
					// City 7 hides info children before the availability check. Index 1 loses its
					// last itemInfo child once upgraded; index 0 loses it once upgraded with
					// Global.BreakfastDanishPastryUnlock nonzero. The block after the loop repeats
					// this for both indices, whichever branch each row took.
					case 7:
					{
						// This hides the last child of itemInfo, which is a different object from
						// the second-to-last marker used in the affordable path.
						if(i == 1 && tempProdUpgrade.upgradeLevel != 0)
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
						}

						if(i==0)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.BreakfastDanishPastryUnlock != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							// Index 0's availability uses Global.BreakfastDanishPastryCount and
							// UpgradeManager.refillCostDanishPastry at product 0's level.
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.BreakfastDanishPastryCount == 0) && (GameManager.TG >= UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					case 8:
					{
						//ITem 3 (index 2) SpiceWheat
						//ITem 4 (index 3) Cupcake
						if(i==3)
						{
							// Hides the last itemInfo child once index 3 has a nonzero level and
							// Global.CupCakeUnlocked is nonzero. The block after the loop decides
							// the same child again with its own rule.
							if(tempProdUpgrade.upgradeLevel != 0 && Global.CupCakeUnlocked != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							// Availability uses Global.CupCakeCount being 0 and
							// UpgradeManager.refillCostCupcake at product 3's level.
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.CupCakeCount == 0) && (GameManager.TG >= UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 9, index 3: the last itemInfo child is hidden once the product is
					// upgraded and Global.CakePopUnlock is nonzero. Availability is then checked
					// against Global.CakePopCount and UpgradeManager.refillCostCakePop.
					case 9:
					{
						if(i==3)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.CakePopUnlock != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.CakePopCount == 0) && (GameManager.TG >= UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 10, index 5: info hiding is keyed on
					// Global.BubbleTeaFortuneCookiesUnlock. Availability uses
					// Global.BubbleTeaFortuneCookiesCount and
					// UpgradeManager.refillBubbleTeaFortuneCookies at product 5's level.
					case 10:
					{
						if(i==5)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.BubbleTeaFortuneCookiesUnlock != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.BubbleTeaFortuneCookiesCount == 0) && (GameManager.TG >= UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 11, index 2: the hiding test reads
					// Global.BubbleTeaFortuneCookiesUnlock, while availability reads
					// Global.FishAndChipsCherryTratCount and UpgradeManager.refillCostCherryTrat
					// at product 2's level.
					case 11:
					{
						if(i == 2)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.BubbleTeaFortuneCookiesUnlock != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.FishAndChipsCherryTratCount == 0) && (GameManager.TG >= UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 12, index 2: hiding is keyed on Global.AlpineBlackForestCakeUnlocked.
					// Availability uses Global.AlpineBlackForestCakeCount and
					// UpgradeManager.refillCostBlackForestCake.
					case 12:
					{
						if(i == 2)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.AlpineBlackForestCakeUnlocked != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.AlpineBlackForestCakeCount == 0) && (GameManager.TG >= UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 13, index 4: hiding is keyed on Global.IsTapasTresLechesCakeUnlock.
					// Availability uses Global.TapasTresLechesCakeCount and
					// UpgradeManager.refillCostTresLechesCake at product 4's level.
					case 13:
					{
						if(i == 4)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.IsTapasTresLechesCakeUnlock != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.TapasTresLechesCakeCount == 0) && (GameManager.TG >= UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// City 14, index 2: hiding is keyed on Global.TessaractChurrosUnlocked.
					// Availability uses Global.TessaractChurrosCount and
					// UpgradeManager.refillCostTessaractChurros.
					case 14:
					{
						if(i == 2)
						{
							if(tempProdUpgrade.upgradeLevel != 0 && Global.TessaractChurrosUnlocked != 0)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
							}
							if((tempProdUpgrade.upgradeCostGolds[0] <= GameManager.TG) || ((Global.TessaractChurrosCount == 0) && (GameManager.TG >= UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])))
							{
								if(!availabilityIndicators.indicators[1].activeInHierarchy)
									availabilityIndicators.indicators[1].SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(true);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
								//to improve performance disabling SpriteAnimator when results are not yet available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
								availableIngredients++;
								availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
							}
							else
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].unlockLevelText.transform.childCount - 1).gameObject.SetActive(false);
								productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
								//to improve performance disabling SpriteAnimator when results are not available
								if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								{
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
									productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
								}
							}
						}
						break;	
					}
					// Cities 15 to 23 have empty cases, and there is no default, so any other id
					// also passes through. Their rows keep their previous highlight and animator
					// state in this branch.
					case 15:
					{
						break;	
					}
					case 16:
					{
						break;	
					}
					case 17:
					{
						break;	
					}
					case 18:
					{
						break;	
					}
					case 19:
					{
						break;	
					}
					case 20:
					{
						break;	
					}
					case 21:
					{
						break;	
					}
					case 22:
					{
						break;	
					}
					case 23:
					{
						break;	
					}

					}
				}
				// Cities up to and including Global.totalCitiesImplemented have their info string
				// run through Localization.LocalizeAndReplaceVal; any higher id shows the stored
				// string as it is. Example: with totalCitiesImplemented at 14, ids 0 to 14 are
				// localized and 15 onward are not.
				if(Global.cityID < Global.totalCitiesImplemented+1)
				{
					
					if(Global.oldLanguageSelected == "Arabic")
					{
						// The info text describes the current level, so it reads
						// itemInfoString[itemUpgradeLevel], one step behind the costs and sprite,
						// which use level+1.
						productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoText.text = ArabicFixer.Fix(Localization.LocalizeAndReplaceVal(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoString[itemUpgradeLevel]), false, false);
						// The same one-way flip from MiddleLeft to MiddleRight as the name label;
						// other alignments are kept.
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoText.alignment == TextAnchor.MiddleLeft)
							productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoText.alignment = TextAnchor.MiddleRight;
					}
					else
					{
						productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoText.text = Localization.LocalizeAndReplaceVal(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoString[itemUpgradeLevel]);
					}
					
				}
				else
				{
					// Ids above the implemented range skip both Localization and ArabicFixer,
					// whatever language is selected.
					productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoText.text = productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfoString[itemUpgradeLevel];
				}
			
				// The XP shown is what the next level rewards, prefixed with "+". Example:
				// xpRewarded[2] of 40 at level 1 shows +40.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].xpText.text = "+" + tempProdUpgrade.xpRewarded[itemUpgradeLevel+1].ToString();
				
				// The maxed-out badge is switched off on every upgrade-view refresh; only the
				// maxed branch switches it on.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].upgradeMaxedOut.SetActive(false);
				
			}
			else
			{
				// Maxed-out view, taken once the level is at or above the cap. The sprite is taken
				// at the current level, so itemSprite needs an entry at the cap index itself.
				// Example: at cap 2 and level 2, itemSprite[2] is shown and no next-level costs
				// are read.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemImage.sprite = productUpgradeDetails[0].upgradeDetailsForProduct[i].itemSprite[itemUpgradeLevel];
				
				// itemInfo is switched off while the row is maxed. The upgrade view reads this
				// active state, so the choice carries over to later calls.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].itemInfo.SetActive(false);
				
				productUpgradeDetails[0].upgradeDetailsForProduct[i].upgradeMaxedOut.SetActive(true);
				// The highlight and animator are reset first; the city switch below may turn them
				// back on when a refill is affordable.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);

				if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
				{
					productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
					productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
				}

				// For one product index per city, mirroring the unlock switch above, a maxed row
				// can still be highlighted. This happens when its refill button is showing and
				// GameManager.TG covers the refill price at the current level.
				switch (Global.cityID) 
				{
				// City 0, index 5: the refill button is taken as the parent of gemForRefill, and
				// its last child is the marker toggled here. The price comes from
				// UpgradeManager.refillCostSI2.
				case 0:
				{
					if(i == 5)
					{
						// Both conditions are required. Example: with a refill cost of 15 at the
						// current level and GameManager.TG at 20, the row qualifies only if the
						// refill button's parent is active. If that parent is inactive, the marker
						// and highlight are cleared.
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[i].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							// Refill not available: the maxed row's refill marker goes off, along
							// with the highlight.
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 1, index 2: priced from UpgradeManager.refillCostChoclateTruffle at product
				// 2's level. Unlike the unlock check, no Global flag is consulted, only the refill
				// button's active state.
				case 1:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 2, index 2: priced from UpgradeManager.refillCostChurros at product 2's
				// level.
				case 2:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 3, index 2: priced from UpgradeManager.refillCostDonuts at product 2's
				// level.
				case 3:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 4, index 2: priced from UpgradeManager.refillCostCookies at product 2's
				// level.
				case 4:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 5, index 2: priced from UpgradeManager.refillCostAsianPudding at product
				// 2's level.
				case 5:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && (GameManager.TG >= UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel]))
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 6, index 0: priced from UpgradeManager.refillCostBBQ_KeyLime at product 0's
				// level.
				case 6:
				{
					if(i == 0)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 7, index 0: priced from UpgradeManager.refillCostDanishPastry at product
				// 0's level.
				case 7:
				{
					if(i == 0)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 8, index 3: priced from UpgradeManager.refillCostCupcake at product 3's
				// level.
				case 8:
				{
					if(i == 3)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 9, index 3: priced from UpgradeManager.refillCostCakePop at product 3's
				// level; the same table also sets the refill price text after the loop.
				case 9:
				{
					if(i == 3)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 10, index 5: priced from UpgradeManager.refillBubbleTeaFortuneCookies at
				// product 5's level.
				case 10:
				{
					if(i == 5)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 11, index 2: priced from UpgradeManager.refillCostCherryTrat at product 2's
				// level.
				case 11:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 12, index 2: priced from UpgradeManager.refillCostBlackForestCake at
				// product 2's level.
				case 12:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 13, index 4: priced from UpgradeManager.refillCostTresLechesCake at product
				// 4's level.
				case 13:
				{
					if(i == 4)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// City 14, index 2: priced from UpgradeManager.refillCostTessaractChurros at
				// product 2's level.
				case 14:
				{
					if(i == 2)
					{
						if(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.gameObject.activeSelf && GameManager.TG >= UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel])
						{
							if(!availabilityIndicators.indicators[1].activeInHierarchy)
								availabilityIndicators.indicators[1].SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(true);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(true);
							//to improve performance disabling SpriteAnimator when results are not yet available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=true;
							availableIngredients++;
							availabilityIndicators.indicators [1].transform.GetChild (availabilityIndicators.indicators [1].transform.childCount -1).GetComponent<UnityEngine.UI.Text>().text = "!";
						}
						else
						{
							productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.GetChild(productUpgradeDetails[0].upgradeDetailsForProduct[i].gemForRefill.transform.parent.childCount - 1).gameObject.SetActive(false);
							productUpgradeDetails[0].upgradeDetailsForProduct[i].highLight.SetActive(false);
							//to improve performance disabling SpriteAnimator when results are not available
							if(productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator != null)
							{
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.Rebind();
								productUpgradeDetails[0].upgradeDetailsForProduct[i].itemAnimator.enabled=false;
							}
						}
					}
					break;
				}
				// Empty cases for cities 15 to 23: their maxed rows stay unhighlighted with the
				// animator off, as set just before the switch.
				case 15:
				{
					break;
				}
				case 16:
				{
					break;
				}
				case 17:
				{
					break;
				}
				case 18:
				{
					break;
				}
				case 19:
				{
					break;
				}
				case 20:
				{
					break;
				}
				case 21:
				{
					break;
				}
				case 22:
				{
					break;
				}
				case 23:
				{
					break;
				}
				}
			}

			// Level pips, in two steps: the first maxUpgradeLevel slot parents are shown, then the
			// first itemUpgradeLevel pips are lit. Example: max 3 at level 1 shows three slots
			// with only pip 0 lit. upgradeLevelIndicator must have at least as many entries as the
			// larger of the two values.
			for(int j=0 ; j<maxValForUpgradeLevel; j++)
			{
				// Slots are only ever shown, never hidden, so a smaller maxUpgradeLevel on a later
				// call does not remove slots shown earlier.
				productUpgradeDetails[0].upgradeDetailsForProduct[i].upgradeLevelIndicator[j].transform.parent.gameObject.SetActive(true);
			}
			// Lights pips 0 to itemUpgradeLevel-1, so level 0 lights none. Pips lit by an earlier
			// call are not switched off.
			for(int j=0 ; j<itemUpgradeLevel; j++)
			{
				productUpgradeDetails[0].upgradeDetailsForProduct[i].upgradeLevelIndicator[j].SetActive(true);
			}
		}

		// City 9 fix-up for product 3. It runs after every row has been processed, so it sees the
		// final state of all rows.
		if(Global.cityID == 9)
		{
			// The refill button is switched on when Global.CakePopCount is at or below zero and
			// Global.CakePopUnlock is nonzero. It is never switched off here, so a button shown
			// earlier stays visible.
			if(Global.CakePopCount <= 0 && Global.CakePopUnlock != 0)
			{
				// Find looks up a direct child of itemTransform by the exact name "Refill Button".
				// Renaming that object makes Find return null, and this line then throws.
				productUpgradeDetails[0].upgradeDetailsForProduct[3].itemTransform.Find("Refill Button").gameObject.SetActive(true);
			}

			// The info panel sits at y -32 when the refill button is visible and at y -55 when it
			// is not; x stays -55 in both cases.
			if(productUpgradeDetails[0].upgradeDetailsForProduct[3].itemTransform.Find("Refill Button").gameObject.activeSelf)
			{
				productUpgradeDetails[0].upgradeDetailsForProduct[3].itemInfoText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-55,-32);
			}
			else
			{
				productUpgradeDetails[0].upgradeDetailsForProduct[3].itemInfoText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-55,-55);
			}
			// The refill price text is refreshed from UpgradeManager.refillCostCakePop at product
			// 3's current level, whether or not the button is visible.
			productUpgradeDetails[0].upgradeDetailsForProduct[3].gemForRefill.text = UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].ToString();
		}

		// City 7 repeats the hiding from its unlock case for products 0 and 1. Here it applies
		// whichever branch each row took, including maxed rows and rows whose itemInfo was active.
		if (Global.cityID == 7) {
			// Only the first two products are visited, however many rows the panel has.
			for (int i = 0; i < 2; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (i == 1 && tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}

				if (i == 0) {
					if (tempProdUpgrade.upgradeLevel != 0 && Global.BreakfastDanishPastryUnlock != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}
			}
		} else if (Global.cityID == 8) {
			// City 8 visits products 0 to 3; product 0 is read, but nothing is changed for it.
			for (int i = 0; i <= 3; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];

				// Products 1 and 2 lose their last itemInfo child once their level is nonzero.
				if (i == 1 || i == 2) {
					if (tempProdUpgrade.upgradeLevel != 0) {
						productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					}
				}

				if (i == 3) {
					// Product 3's last info child is hidden when it is already upgraded. It is
					// also hidden when Global.CupCakeUnlocked is nonzero but
					// Global.latestLevelUnlocked[8] is still below the row's unlockLevel;
					// otherwise it is shown. Example: unlockLevel 10, latest level 7, flag 1 and
					// upgrade level 0 hides it, while latest level 12 shows it.
					if ((Global.CupCakeUnlocked != 0 && Global.latestLevelUnlocked [8] < tempProdUpgrade.unlockLevel) || (tempProdUpgrade.upgradeLevel != 0)) {
						productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
					} 
					else {
						// This is the only place in the method that switches the last itemInfo
						// child back on.
						productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (true);
					}
				}
			}
		} else if (Global.cityID == 9) {
			// Cities 9 to 14 share one rule over products 0 up to each city's special index: the
			// last itemInfo child is hidden once a product's level is nonzero and is never shown
			// again here. The ranges are 0 to 3, 0 to 5, 0 to 2, 0 to 2, 0 to 4 and 0 to 2, and
			// none may exceed the row count or the city's product list.
			for (int i = 0; i <= 3; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 10) {
			// City 10 covers six products, up to index 5, the same index that has the lower cap
			// and the refill handling.
			for (int i = 0; i <= 5; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 11) {
			for (int i = 0; i <= 2; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 12) {
			for (int i = 0; i <= 2; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 13) {
			// City 13 covers products 0 to 4, ending at its specially capped index 4.
			for (int i = 0; i <= 4; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 14) {
			for (int i = 0; i <= 2; i++) {
				ProductUpgrade tempProdUpgrade = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [i];
				if (tempProdUpgrade.upgradeLevel != 0) {
					productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.GetChild (productUpgradeDetails [0].upgradeDetailsForProduct [i].itemInfo.transform.childCount - 1).gameObject.SetActive (false);
				}
			}
		} else if (Global.cityID == 15) {
		} else if (Global.cityID == 16) {
		} else if (Global.cityID == 17) {
		} else if (Global.cityID == 18) {
		} else if (Global.cityID == 19) {
		} else if (Global.cityID == 20) {
		} else if (Global.cityID == 21) {
		} else if (Global.cityID == 22) {
		} else if (Global.cityID == 23) {
		} 
	}
}
