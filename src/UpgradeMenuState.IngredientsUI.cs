/*
 * Refreshes the ingredient upgrade panel of the upgrade menu for the city in Global.cityID. For
 * each slot it pairs the display entry at index i of the first ingredientUpgradeDetails element
 * with the city's IngredientUpgrade record at the same index in UpgradeManager. It then sets the
 * localized name, sprite, coin and gold costs, XP reward, affordability highlight and level pips,
 * or shows the maxed-out state instead. Affordable slots raise the shared availableIngredients
 * counter and switch on the second availability indicator; nothing here lowers or clears either
 * one. A final per-city pass hides part of the info panel for already-upgraded slots and, in city
 * 9, scales some item images by level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ArabicSupport;

public partial class UpgradeMenuState : MenuState
{

    /// <summary>
    /// The loop length comes from the display array, but i also indexes the city's
    /// ingredientUpgrade array, so for the current city both arrays must have at least that many
    /// entries in matching order.
    /// </summary>
    public void UpdateIngredientsUI()
    {
        for (int i = 0; i < ingredientUpgradeDetails[0].upgradeDetailsForIngredients.Length; i++)
        {
            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemTransform.gameObject.SetActive(true);
            // Arabic names go through ArabicFixer.Fix, and left-aligned labels are switched to
            // right alignment. This method never switches them back to MiddleLeft.
            if (Global.oldLanguageSelected == "Arabic")
            {
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemLable.text = ArabicFixer.Fix(Localization.Get(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].name), false, false);
                if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemLable.alignment == TextAnchor.MiddleLeft)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemLable.alignment = TextAnchor.MiddleRight;
                }
            }
            else
            {
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemLable.text = Localization.Get(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].name);
            }

            IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[i];
            string ingredientName = iu.ingredientName;
            int ingUpLevel = iu.upgradeLevel;
            int maxUpLevel = iu.maxUpgradeLevel;
            

            // While below max, next-level data is read at ingUpLevel + 1. So upgradeCostCoins,
            // upgradeCostGolds, xpRewarded and itemSprite need maxUpgradeLevel + 1 entries. For
            // example, at level 1 of 3, costs, sprite and XP all come from index 2.
            if (ingUpLevel < maxUpLevel)
            {
                // Each badge's position depends on whether the other currency is shown. With both
                // costs nonzero, coins sit at x = -35 and gold at x = 43.2. If the coin cost is
                // zero, only gold shows, at x = 0. If the gold cost is zero, coins show alone at x
                // = 0. That is why coinPosition is assigned in the gold branch and goldPosition in
                // the coin branch.
                Vector2 coinPosition, goldPosition;
                if (iu.upgradeCostCoins[ingUpLevel + 1] != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].coinForUpgrade.text = iu.upgradeCostCoins[ingUpLevel + 1].ToString();
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].coinForUpgrade.transform.parent.gameObject.SetActive(true);
                    goldPosition = new Vector2(43.2f, -90f);
                }
                else
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].coinForUpgrade.transform.parent.gameObject.SetActive(false);
                    goldPosition = new Vector2(0f, -90f);
                }
                if (iu.upgradeCostGolds[ingUpLevel + 1] != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].goldForUpgrade.text = iu.upgradeCostGolds[ingUpLevel + 1].ToString();
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].goldForUpgrade.transform.parent.gameObject.SetActive(true);
                    coinPosition = new Vector2(-35f, -90f);
                }
                else
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].goldForUpgrade.transform.parent.gameObject.SetActive(false);
                    coinPosition = new Vector2(0f, -90f);
                }

                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemImage.sprite = ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemSprite[ingUpLevel + 1];
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].coinForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = coinPosition;
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].goldForUpgrade.transform.parent.GetComponent<RectTransform>().localPosition = goldPosition;
                // Affordability is only evaluated while itemInfo is active; the maxed-out branch
                // below deactivates it.
                if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.activeSelf)
                {
                    // Both the coin and gold costs must be covered by GameManager.TC and
                    // GameManager.TG, and a zero cost always passes. When affordable, the
                    // second-to-last child of itemInfo, the highlight and the animator are turned
                    // on, and the slot is counted.
                    if (iu.upgradeCostCoins[ingUpLevel + 1] <= GameManager.TC && iu.upgradeCostGolds[ingUpLevel + 1] <= GameManager.TG)
                    {
                        if (!availabilityIndicators.indicators[1].activeSelf)
                        {
                            availabilityIndicators.indicators[1].SetActive(true);
                        }

                            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.transform.childCount - 2).gameObject.SetActive(true);

                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].highLight.SetActive(true);
                        if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator != null)
                        {
                            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator.enabled = true;
                        }
                        availableIngredients++;
                        // The last child of the indicator is set to "!" on every affordable slot.
                        // It is not cleared on the unaffordable path.
                        availabilityIndicators.indicators[1].transform.GetChild(availabilityIndicators.indicators[1].transform.childCount - 1).GetComponent<Text>().text = "!";


                    }
                    else
                    {
                        // Unaffordable slots hide the same child and the highlight. Rebind runs
                        // before the animator is disabled, so the item's animated properties are
                        // reset rather than left at whatever frame they reached.
                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.transform.childCount - 2).gameObject.SetActive(false);
                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].highLight.SetActive(false);
                        if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator != null)
                        {
                            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator.Rebind();
                                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator.enabled = false;
                        }
                    }
                }

                // For city IDs up to totalCitiesImplemented, itemInfoString is treated as a key
                // and passed through Localization.LocalizeAndReplaceVal. Higher IDs display the
                // raw string. Unlike costs, the info text is indexed at the current level, not
                // level + 1.
                if (Global.cityID < Global.totalCitiesImplemented + 1)
                {
                    if (Global.oldLanguageSelected == "Arabic")
                    {
                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoText.text = ArabicFixer.Fix(Localization.LocalizeAndReplaceVal(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoString[ingUpLevel]), false, false);
                        if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoText.alignment == TextAnchor.MiddleLeft)
                        {
                            ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoText.alignment = TextAnchor.MiddleRight;
                        }
                    }
                    else
                    {
                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoText.text = Localization.LocalizeAndReplaceVal(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoString[ingUpLevel]);
                    }
                }
                else
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoText.text = ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfoString[ingUpLevel];
                }

                // The XP reward for the next level is shown with a leading plus. For example,
                // xpRewarded[2] = 50 at level 1 shows "+50".
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].xpText.text = "+" + iu.xpRewarded[ingUpLevel + 1].ToString();
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeMaxedOut.SetActive(false);
            }
            else
            {
                // At max level, the sprite for the current level is used, and itemInfo is hidden
                // so no costs or highlight appear. The animator is reset and stopped as on the
                // unaffordable path.
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemImage.sprite = ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemSprite[ingUpLevel];
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemInfo.SetActive(false);
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeMaxedOut.SetActive(true);
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].highLight.SetActive(false);
                if (ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator != null)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator.Rebind();
                        ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].itemAnimator.enabled = false;
                    
                }
            }

            // The first maxUpLevel pip containers are shown, then the first ingUpLevel pips are
            // lit. For example, level 2 of max 4 shows four slots with two filled. These loops
            // only switch pips on; none are turned off here.
            for (int j = 0; j < maxUpLevel; j++)
            {
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeLevelIndicator[j].transform.parent.gameObject.SetActive(true);
            }
            for (int k = 0; k < ingUpLevel; k++)
            {
                ingredientUpgradeDetails[0].upgradeDetailsForIngredients[i].upgradeLevelIndicator[k].SetActive(true);
            }
        }

        // After the main loop, some cities apply a fixed index range. In that range, the last
        // child of itemInfo is hidden for each slot whose level is above zero. For city 7 the
        // range is indices 3 to 5. Those indices must exist in both the display array and the
        // city's upgrade array.
        if (Global.cityID == 7)
        {
            for (int m = 3; m <= 5; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }
        }
        else if (Global.cityID == 8)
        {
            // City 8 applies the same hiding rule to indices 3 through 8.
            for (int m = 3; m <= 8; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];
                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }
        }
        // This starts a separate if chain from the one for cities 7 and 8. Since cityID holds one
        // value, at most one branch across both chains runs.
        if (Global.cityID == 9)
        {
            // City 9 hides the last itemInfo child for upgraded slots at indices 4 through 9.
            for (int m = 4; m <= 9; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }



            // City 9 also scales the images of slots 1, 3, 5 and 7 by upgrade level: level 0 gives
            // 0.7, 1 gives 0.8, 2 gives 0.9 and 3 gives 1.0. Any other level keeps the 0.7
            // default.
            for (int m = 1; m <= 7; m++)
            {
                if (m == 1 || m == 5 || m == 7 || m == 3)
                {
                    IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                    float scaleFactor = 0.7f;

                    switch (iu.upgradeLevel)
                    {
                        case 0:
                            scaleFactor = 0.7f;
                            break;
                        case 1:
                            scaleFactor = 0.8f;
                            break;
                        case 2:
                            scaleFactor = 0.9f;
                            break;
                        case 3:
                            scaleFactor = 1.0f;
                            break;
                    }
                    // Only x and y are scaled; z stays 1.
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemImage.rectTransform.localScale = new Vector3(scaleFactor, scaleFactor, 1.0f);
                }
            }


        }
        else if (Global.cityID == 10)
        {
            // City 10 hides the last itemInfo child for upgraded slots at indices 3 through 7.
            for (int m = 3; m <= 7; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }

        }
        else if (Global.cityID == 11)
        {
            // City 11 applies the same rule to indices 1 through 4.
            for (int m = 1; m <= 4; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }
        }
        else if (Global.cityID == 12)
        {
            // City 12 applies the same rule to indices 4 through 8. No other city has a post-pass.
            for (int m = 4; m <= 8; m++)
            {
                IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[m];

                if (iu.upgradeLevel != 0)
                {
                    ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.GetChild(ingredientUpgradeDetails[0].upgradeDetailsForIngredients[m].itemInfo.transform.childCount - 1).gameObject.SetActive(false);
                }
            }
        }
    }
}
