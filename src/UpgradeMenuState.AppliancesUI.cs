/*
 * Refreshes the kitchen-appliance page of the upgrade menu for the current city, and repositions
 * one product image. UpdateApplianceUI reads each appliance's level data from
 * UpgradeManager.applianceUpgradePerCity[Global.cityID] and pairs it by index with the row widgets
 * in kitchenUpgradeDetails[0]. For each row it fills the label, cost badges, next-level sprite,
 * texts, XP reward and level pips. It then highlights the row if GameManager.TC and GameManager.TG
 * cover both costs. Affordable rows and affordable auto-cooker purchases are added to the shared
 * availableKitchenItems counter, which decides whether availabilityIndicators.indicators[0] stays
 * visible. When isUpgradeAppliance is false, the method also resizes and recenters appliancesGrid
 * around its active children.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState
{

	/// <summary>
	/// Ignores productID and only looks at product upgrade slot 3 of the current city. At level 0
	/// the slot-3 image's x is set to 18, and at any other level it is set to 0. The existing y is
	/// read back and kept, so only the horizontal offset changes.
	/// </summary>
	void SetSideBeverage2UIPosition(int productID)
	{
		if(UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel == 0)
		{
			productUpgradeDetails[0].upgradeDetailsForProduct[3].itemImage.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(18f, productUpgradeDetails[0].upgradeDetailsForProduct[3].itemImage.gameObject.GetComponent<RectTransform>().localPosition.y);
		}
		else
		{
			productUpgradeDetails[0].upgradeDetailsForProduct[3].itemImage.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0f, productUpgradeDetails[0].upgradeDetailsForProduct[3].itemImage.gameObject.GetComponent<RectTransform>().localPosition.y);
			
		}
	}
	
	/// <summary>
	/// Rebuilds every appliance row, then runs the per-city auto-cooker checks, then the indicator
	/// and panel-order steps. availableKitchenItems is only ever incremented here, never assigned,
	/// so its value on entry carries into every count and zero check below.
	/// </summary>
	public void UpdateApplianceUI()
	{
		// Index i addresses both the widget row and applianceUpgrade[i]. The city's
		// applianceUpgrade array therefore needs at least as many entries as there are rows, in
		// the same order.
		for(int i = 0; i < kitchenUpgradeDetails[0].upgradeDetailsForKitchen.Length; i++)
		{
			// For Arabic the localized name is passed through ArabicFixer.Fix with both flags
			// false. Only a MiddleLeft label is flipped to MiddleRight, and other alignments are
			// left as they are. Nothing in this method flips a label back when another language is
			// selected.
			if(Global.oldLanguageSelected == "Arabic")
			{
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemLable.text = ArabicFixer.Fix(Localization.Get(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].name),false,false);
				if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemLable.alignment == TextAnchor.MiddleLeft)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemLable.alignment = TextAnchor.MiddleRight;
					
				}
			}
			else
			{
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemLable.text = Localization.Get(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].name) ;


			}
			// The row is switched on every pass, whether or not it will show an upgrade offer or
			// the maxed-out badge.
			kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemTransform.gameObject.SetActive(true);
			
			ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
			int currentLevel = applianceUpgrade.upgradeLevel;
			int maxLevel = applianceUpgrade.maxUpgradeLevel;
			// appliancePurchasableLevel is the level at which this screen stops offering upgrades,
			// whatever maxUpgradeLevel says. For example, in city 0 row 4 gets a cap of 2, so an
			// appliance at level 2 takes the maxed-out branch even if its maxUpgradeLevel is 3.
			// Every city not listed below gets a cap of 3.
			int appliancePurchasableLevel = 0;
			// In city 0, rows 0 and 4 stop at level 2 and the other rows stop at 3.
			if(Global.cityID == 0 && Global.cityID != 3)
			{
				if(i == 0 || i == 4)
				{
					appliancePurchasableLevel = 2;
				}
				else
				{
					appliancePurchasableLevel = 3;
				}
			}
			else if(Global.cityID == 3)
			{
				// In city 3, rows 0 and 1 stop at level 2.
				if(i == 0 || i == 1)
				{
					appliancePurchasableLevel = 2;
				}
				else
				{
					appliancePurchasableLevel = 3;
				}
			}

			else if(Global.cityID == 9)
			{
				// In city 9, only row 2 stops at level 2.
				if(i ==2 )
				{
					appliancePurchasableLevel = 2;
				}
				else
				{
					appliancePurchasableLevel = 3;
				}
			}
			else if(Global.cityID == 10)
			{
				// In city 10, only row 5 stops at level 2.
				if(i == 5)
				{
					appliancePurchasableLevel = 2;
				}
				else
				{
					appliancePurchasableLevel = 3;
				}
			}
			
			else if(Global.cityID ==11)
			{
				// Cities 11, 12 and 13 use the same cap of 3 as the final fallback.
				appliancePurchasableLevel = 3;
			}
			else if(Global.cityID == 12)
			{
				appliancePurchasableLevel = 3;
			}
			else if(Global.cityID == 13)
			{
				appliancePurchasableLevel = 3;
			}
			else
			{
				appliancePurchasableLevel = 3;
			}

			// While below the cap, the offer shows the next level, so costs, sprite and XP are
			// read at currentLevel + 1. For example, at level 1 with cap 3, index 2 is read. Those
			// arrays must therefore hold at least cap + 1 entries.
			if(currentLevel < appliancePurchasableLevel )
			{	
				// The two positions are crossed. goldPosition is decided by the coin cost and
				// applied to the gold badge, and coinPosition is decided by the gold cost and
				// applied to the coin badge. With both costs set, coins sit at x -35 and gold at x
				// 43.2. With coins at 500 and gold at 0, the gold badge is hidden and the coin
				// badge centers at x 0.
				Vector2 goldPosition;
				Vector2 coinPosition;
				// A zero coin cost hides the coin badge rather than showing "0".
				if(applianceUpgrade.upgradeCostCoins[currentLevel + 1] != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].coinForUpgrade.text = applianceUpgrade.upgradeCostCoins[currentLevel + 1].ToString() ;
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].coinForUpgrade.transform.parent.gameObject.SetActive(true);
						goldPosition = new Vector2(43.2f, -90f);
				}
				else
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].coinForUpgrade.transform.parent.gameObject.SetActive(false);
					goldPosition = new Vector2(0f, -90f);

				}
				
				// Likewise, a zero gold cost hides the gold badge.
				if(applianceUpgrade.upgradeCostGolds[currentLevel + 1] != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].goldForUpgrade.text = applianceUpgrade.upgradeCostGolds[currentLevel + 1] .ToString();
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].goldForUpgrade.transform.parent.gameObject.SetActive(true);
					coinPosition = new Vector2(-35f, -90f);
				}
				else
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].goldForUpgrade.transform.parent.gameObject.SetActive(false);
					coinPosition = new Vector2(0f, -90f);
				}
				// Shows the sprite of the level the player would buy, not the one they already
				// own.
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemImage.sprite = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemSprite[currentLevel+1] ;
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].coinForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = coinPosition;
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].goldForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = goldPosition;
				// The affordability check runs only when the row's info panel is active. Otherwise
				// the highlight, marker and animator keep whatever state they already had.
				if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.activeSelf)
				{
					// Both costs must be covered, coins against GameManager.TC and gold against
					// GameManager.TG. A zero cost passes its side of the check trivially.
					if((applianceUpgrade.upgradeCostCoins[currentLevel+1] <= GameManager.TC) && (applianceUpgrade.upgradeCostGolds[currentLevel+1] <= GameManager.TG) )
					{
						if(!availabilityIndicators.indicators[0].activeSelf)
						{
							availabilityIndicators.indicators[0].SetActive(true);
						}
						// The second-to-last child of itemInfo is the affordability marker.
						// Reordering that hierarchy changes which object is toggled.
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 2).gameObject.SetActive(true);
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].highLight.SetActive(true);
						// The animator is optional on a row, so it is only enabled when one is
						// assigned.
						if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator != null)
						{
							kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator.enabled = true;
						}
						// Decides whether this affordable row adds to the count. In cities with an
						// auto-cooker that is unlocked and switched on, rows whose id field, not
						// i, matches the listed ids are left out. Otherwise the row counts.
						switch (Global.cityID)
						{
						case 0:
							if(Global.isAutoCookerUnlockedForPasta)
							{
								if(Global.isAutoCookerEnabledForPasta)
								{
									// With the pasta auto-cooker on, rows with id 1 and 5 are not
									// counted.
									if((kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1) && (kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5))
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 1:
							availableKitchenItems ++;
							break;
						case 2:
							if(Global.isAutoCookerUnlockedForMaxicon)
							{
								if(Global.isAutoCookerEnabledForMaxicon)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 6)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 3:
							availableKitchenItems ++;
							break;
						case 4:
							availableKitchenItems ++;
							break;
						case 5:
							if(Global.isAutoCookerUnlockedForAsian)
							{
								if(Global.isAutoCookerEnabledForAsian)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 6)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						// In city 6 the row with id 5 needs a child named "Faster Text", which is
						// hidden at upgrade level 1 and shown otherwise. Transform.Find returns
						// null when no such child exists, so that name must be present.
						case 6:
							if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id == 5)
							{
								if(applianceUpgrade.upgradeLevel == 1)
								{
									kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.Find("Faster Text").gameObject.SetActive(false);
								}
								else
								{
									kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.Find("Faster Text").gameObject.SetActive(true);
								}

							}

							// BBQ checks only the auto-oven's enabled flag, with no unlocked flag,
							// and leaves out the row with id 5 while it is on.
							if(Global.isAutoOvenEnabledForBBQ)
							{
								if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5)
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 7:
							if(Global.isAutoCookerUnlockedForBreakFast)
							{
								if(Global.isAutoCookerEnabledForBreakfast)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 7)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 8:
							availableKitchenItems ++;
							break;
						case 9:
							if(Global.isAutoCookerUnlockedForIceCream)
							{
								if(Global.isAutoCookerEnabledForIceCream)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 7)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 10:
							if(Global.isAutoCookerUnlockedForBubbleTea)
							{
								if(Global.isAutoCookerEnabledForBubbleTea)
								{
									// With the bubble tea auto-cooker on, only the row with id 3
									// is left out.
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 3)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
					
						case 11:
							availableKitchenItems ++;
							break;
						case 12:
							if(Global.isAutoCookerUnlockedForAlpine)
							{
								if(Global.isAutoCookerEnabledForAlpine)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 13:
							if(Global.isAutoCookerUnlockedForTapas)
							{
								if(Global.isAutoCookerEnabledForTapas)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
						case 14:
							if(Global.isAutoCookerUnlockedForSpaceStreet)
							{
								if(Global.isAutoCookerEnabledForSpaceStreet)
								{
									if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 1 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 5 && kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].id != 6)
									{
										availableKitchenItems ++;
									}
								}
								else
								{
									availableKitchenItems ++;
								}
							}
							else
							{
								availableKitchenItems ++;
							}
							break;
							
						}

						// Hides the indicator if nothing has been counted yet. The number written
						// just after is replaced with "!" near the end of the method.
						if(availableKitchenItems == 0)
						{
							availabilityIndicators.indicators[0].SetActive(false);
						}
						availabilityIndicators.indicators[0].transform.GetChild(availabilityIndicators.indicators[0].transform.childCount -1).GetComponent<Text>().text = availableKitchenItems.ToString();
					}
				else
				{
					// A row that is not affordable loses its marker and highlight. Rebind returns
					// the animator to its default pose before it is disabled, so the item is not
					// left frozen mid-animation.
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 2).gameObject.SetActive(false);
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].highLight.SetActive(false);
						if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator != null)
						{
							kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator.Rebind();
							kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator.enabled = false;
						}
					}
				}

				// Localization runs only for city ids up to Global.totalCitiesImplemented. Any
				// higher id shows the raw strings unchanged. The info and description arrays are
				// indexed by the current level, not the next one.
				if(Global.cityID    < Global.totalCitiesImplemented + 1)
				{
					if(Global.oldLanguageSelected == "Arabic")
					{
						// The Arabic texts get the same ArabicFixer pass and the same one-way
						// MiddleLeft to MiddleRight flip as the row label.
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.text = ArabicFixer.Fix(Localization.LocalizeAndReplaceVal(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoString[currentLevel]),false,false);
						
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.text = ArabicFixer.Fix(Localization.LocalizeAndReplaceVal(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescription[currentLevel]),false,false);
						if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.alignment == TextAnchor.MiddleLeft)
						{
							kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.alignment = TextAnchor.MiddleRight;
							
						}
						if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.alignment == TextAnchor.MiddleLeft)
						{
							kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.alignment = TextAnchor.MiddleRight;
							
						}
					}
	
					else
					{
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.text = Localization.LocalizeAndReplaceVal(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoString[currentLevel]) ;
						
						kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.text = Localization.LocalizeAndReplaceVal(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescription[currentLevel]) ;
					}
	
				}
				else
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.text = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoString[currentLevel];
				
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.text =kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescription[currentLevel];
				}
				// An empty description hides its parent container, so no empty frame is left on
				// screen.
				if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.text == string.Empty)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemDescriptionText.transform.parent.gameObject.SetActive(true);
				}
				// Info text follows the same rule as the description.
				if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.text == string.Empty )
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.transform.parent.gameObject.SetActive(false);
				}
				else
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfoText.transform.parent.gameObject.SetActive(true);
				}
				// XP comes from the next level's entry. For example, xpRewarded[2] = 50 at level 1
				// displays "+50".
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].xpText.text = "+" + applianceUpgrade.xpRewarded[currentLevel + 1].ToString();
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].upgradeMaxedOut.SetActive(false);
			}
			else
			{
				// At or above the cap, the row shows the sprite for the current level, hides the
				// offer, shows the maxed-out badge and resets any animator.
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemImage.sprite = kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemSprite[currentLevel] ;
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.SetActive(false);
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].upgradeMaxedOut.SetActive(true);
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].highLight.SetActive(false);
				if(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator != null)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator.Rebind();
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemAnimator.enabled = false;
				}
				
			}
			// Shows one pip slot for each possible level up to maxUpgradeLevel, which can be more
			// than the cap used above.
			for(int j = 0; j < maxLevel ; j ++)
			{
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].upgradeLevelIndicator[j].transform.parent.gameObject.SetActive(true);
			}
			
			// Fills the first currentLevel pips. For example, max 3 at level 1 shows three slots
			// with one filled. Pips are only switched on here, never off.
			for(int j = 0 ; j < currentLevel ; j ++)
			{
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].upgradeLevelIndicator[j].SetActive(true);
			}
		}

		// Fits the grid to its active children using 210-unit cells. For example, with 6 children
		// and 4 active, the width becomes 840 and x moves 2 × 105 = 210 left of
		// appliancesGridPos.x. That keeps the remaining cells centered on the stored start
		// position.
		if(!isUpgradeAppliance)
		{
			int activeObject = 0;
			float gridCellSize = 210;
			int itemCount = appliancesGrid.transform.childCount ;
			for(int i = 0; i < itemCount; i++)
			{
				if(appliancesGrid.transform.GetChild(i).gameObject.activeSelf)
				{
					activeObject ++;
				}
			}
			int deactiveObject = itemCount - activeObject;
			float xPos = appliancesGridPos.x -  deactiveObject  * (gridCellSize/2) ;
			float sizeX = activeObject * gridCellSize;
			appliancesGrid.sizeDelta = new Vector2(sizeX , 300 );
			
			appliancesGrid.localPosition  = new Vector3(xPos , appliancesGrid.localPosition.y , appliancesGrid.localPosition.z);
		}

		// Adds one to the count when a city's auto-cooker is unlocked but not bought and
		// GameManager.TG meets its threshold. Each unlocked auto-cooker then has its enabled flag
		// passed to SetUIForAutoCooker. Cities 9, 10, 12 and 13 update the count without toggling
		// a notify icon.
		switch (Global.cityID)
		{
		case 0:
			if(Global.isAutoCookerUnlockedForPasta)
			{
				int requiredCoinsFoPastaAutoCooker = 15;
				// Pasta reads the unsuffixed purchase flag, Global.isAutoCookerPurchased.
				if(Global.isAutoCookerPurchased == false)
				{
					if(requiredCoinsFoPastaAutoCooker <= GameManager.TG)
					{
						pastaAutoCookerNotifyIcon.SetActive(true);
						// The icon is shown only when affordable, and is hidden only once the
						// auto-cooker is bought. An unaffordable, unbought auto-cooker leaves the
						// icon as it was.
						availableKitchenItems ++;
					}
				}
				else
				{
					pastaAutoCookerNotifyIcon.SetActive(false);
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForPasta);
			}
			break;
		case 2:
			if(Global.isAutoCookerUnlockedForMaxicon)
			{
				int requiredCoinsFoTexMexAutoCooker = 30;
				if(Global.isAutoCookerPurchasedForMaxicon == false)
				{
					if(requiredCoinsFoTexMexAutoCooker <= GameManager.TG)
					{
						texMexAutoCookerNotifyIcon.SetActive(true);
						availableKitchenItems ++;
					}
				}
				else
				{
					texMexAutoCookerNotifyIcon.SetActive(false);
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForMaxicon);
			}
			break;
		case 5:
			if(Global.isAutoCookerUnlockedForAsian)
			{
				int requiredCoinsFoAsianAutoCooker = 30;
				if(Global.isAutoCookerPurchasedForAsian == false)
				{
					if(requiredCoinsFoAsianAutoCooker <= GameManager.TG)
					{
						asianAutoCookerNotifyIcon.SetActive(true);
						availableKitchenItems ++;
					}
				}
				else
				{
					asianAutoCookerNotifyIcon.SetActive(false);
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForAsian);
			}
			break;
		case 6:
			if(Global.isAutoOvenUnlockedForBBQ)
			{
				int requiredCoinsFoBBQAutoCooker = 15;
				if(Global.isAutoOvenPurchasedForBBQ == false)
				{
					if(requiredCoinsFoBBQAutoCooker <= GameManager.TG)
					{
						bbqAutoOvenNotifyIcon.SetActive(true);
						availableKitchenItems ++;
					}
				}
				else
				{
					bbqAutoOvenNotifyIcon.SetActive(false);
				}
				SetUIForAutoCooker(Global.isAutoOvenEnabledForBBQ);
			}
			break;
		case 7:
			// In city 7, rows 5 to 7 that have been upgraded at least once hide the last child of
			// their info panel. The count is unaffected.
			for(int i = 5 ; i <= 7 ; i ++)
			{
				ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
				if(applianceUpgrade.upgradeLevel != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
			}
			if(Global.isAutoCookerUnlockedForBreakFast)
			{
				int requiredCoinsFoAsianAutoCooker = 27;
				if(Global.isAutoCookerPurchasedForBreakFast == false)
				{
					if(requiredCoinsFoAsianAutoCooker <= GameManager.TG)
					{
						breakFastAutoCookerNotifyIcon.SetActive(true);
						availableKitchenItems ++;
					}
				}
				else
				{
					breakFastAutoCookerNotifyIcon.SetActive(false);
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForBreakfast);
			}
			break;
		case 8:
			// City 8 applies the same last-child rule to row 4 alone.
			int j = 4;
			ApplianceUpgrade applianceUpgrade1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[j];
			if(applianceUpgrade1.upgradeLevel != 0)
			{
				kitchenUpgradeDetails[0].upgradeDetailsForKitchen[j].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[j].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
			}
			break;
		case 9:
			// City 9 applies it to rows 2 and 3 before its auto-cooker check.
			for(int i = 2 ; i <= 3 ; i ++)
			{
				ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
				if(applianceUpgrade.upgradeLevel != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
			}
			if(Global.isAutoCookerUnlockedForIceCream)
			{
				int requiredCoinsFoIceCreamAutoCooker = 28;
				if(Global.isAutoCookerPurchasedForIceCream == false)
				{
					if(requiredCoinsFoIceCreamAutoCooker <= GameManager.TG)
					{
						availableKitchenItems ++;
					}
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForIceCream);
			}
			break;
		case 10:
			// City 10 applies it to rows 0 to 4.
			for(int i = 0 ; i <= 4 ; i ++)
			{
				ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
				if(applianceUpgrade.upgradeLevel != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
			}
			if(Global.isAutoCookerUnlockedForBubbleTea)
			{
				int requiredCoinsFoBubbleTeaAutoCooker = 28;
				if(Global.isAutoCookerPurchasedForBubbleTea == false)
				{
					if(requiredCoinsFoBubbleTeaAutoCooker <= GameManager.TG)
					{
						availableKitchenItems ++;
					}
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForBubbleTea);
			}
			break;
		case 12:
			// City 12 applies it to rows 0 to 5.
			for(int i = 0 ; i <= 5 ; i ++)
			{
				ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
				if(applianceUpgrade.upgradeLevel != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
			}
			if(Global.isAutoCookerUnlockedForAlpine)
			{
				int requiredCoinsFoAlpineAutoCooker = 30;
				if(Global.isAutoCookerPurchasedForAlpine == false)
				{
					if(requiredCoinsFoAlpineAutoCooker <= GameManager.TG)
					{
						availableKitchenItems ++;
					}
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForAlpine);
			}

			break;
		case 13:
			// City 13 applies it to rows 0 to 11, so both the upgrade data and the widget rows
			// need at least 12 entries.
			for(int i = 0 ; i <= 11 ; i ++)
			{
				ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[i];
				if(applianceUpgrade.upgradeLevel != 0)
				{
					kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.GetChild(kitchenUpgradeDetails[0].upgradeDetailsForKitchen[i].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
				}
			}
			if(Global.isAutoCookerUnlockedForTapas)
			{
				int requiredCoinsForTapasAutoCooker = 30;
				if(Global.isAutoCookerPurchasedForTapas == false)
				{
					if(requiredCoinsForTapasAutoCooker <= GameManager.TG)
					{
						availableKitchenItems ++;
					}
				}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForTapas);
			}
			break;
		case 14:
			if(Global.isAutoCookerUnlockedForSpaceStreet)
			{
				int requiredCoinsFoSpaceStreetAutoCooker = 30;
				if(Global.isAutoCookerPurchasedForSpaceStreet == false)
				{
					if(requiredCoinsFoSpaceStreetAutoCooker <= GameManager.TG)
					{
						spaceStreetAutoCookerNotifyIcon.SetActive(true);
						availableKitchenItems ++;
					}
				}
				else
				{
					spaceStreetAutoCookerNotifyIcon.SetActive(false);
	}
				SetUIForAutoCooker(Global.isAutoCookerEnabledForSpaceStreet);
			}
			break;

		}
		// This is the final visibility decision for the indicator. Its label ends up as "!",
		// replacing any number written in the row loop.
		if(availableKitchenItems == 0)
		{
			availabilityIndicators.indicators[0].SetActive(false);
		}
		availabilityIndicators.indicators[0].transform.GetChild(availabilityIndicators.indicators[0].transform.childCount -1).GetComponent<Text>().text = "!";

		// SetAsFirstSibling moves the active auto-cooker panel to the front of its parent's child
		// order. In Unity UI that lays it out first and draws it beneath later siblings. Each
		// later block repeats this for its own city's panel.
		if(Global.cityID == 0 && autoCookerPanel.activeSelf)
		{
			autoCookerPanel.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 2 && autoCookerTexMex.autoCookerPanelTexMex.activeSelf)
		{
			autoCookerTexMex.autoCookerPanelTexMex.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 5 && autoCookerAsian.autoCookerPanelAsian.activeSelf)
		{
			autoCookerAsian.autoCookerPanelAsian.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 6 && autoOvenBBQ.autoOvenPanel.activeSelf)
		{
			autoOvenBBQ.autoOvenPanel.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 7 && autoCookerBreakFast.autoCookerPanelBreakFast.activeSelf)
		{
			autoCookerBreakFast.autoCookerPanelBreakFast.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 9 && autoCookerIceCream.autoCookerPanelIceCream.activeSelf)
		{
			autoCookerIceCream.autoCookerPanelIceCream.transform.SetAsFirstSibling();
		}


		if(Global.cityID == 10 && autoCookerBubbleTea.autoCookerPanelBubbleTea.activeSelf)
		{
			autoCookerBubbleTea.autoCookerPanelBubbleTea.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 12 && autoCookerAlpine.autoCookerPanelAlpine.activeSelf)
		{
			autoCookerAlpine.autoCookerPanelAlpine.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 13 && autoCookerTapas.autoCookerPanelTapas.activeSelf)
		{
			autoCookerTapas.autoCookerPanelTapas.transform.SetAsFirstSibling();
		}

		if(Global.cityID == 14 && autoCookerSpaceStreet.autoCookerPanelSpaceStreet.activeSelf)
		{
			autoCookerSpaceStreet.autoCookerPanelSpaceStreet.transform.SetAsFirstSibling();
		}


	}

}
