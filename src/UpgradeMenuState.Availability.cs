/*
 * Sets the upgrade menu's product and kitchen-appliance slots to a locked or an unlocked look for
 * the current city. Both methods work only on the first entry of productUpgradeDetails and
 * kitchenUpgradeDetails, and they index UpgradeManager's per-city tables by Global.cityID. A
 * locked slot normally hides its info panel and image and shows a lock image with an unlock-level
 * caption built from the localized "itemUnlockLvl" text; certain products also get a gold unlock
 * cost in their gemForUnlock label. An unlocked product slot clears that caption. For one product
 * in each of cities 0 to 14, it also shows a refill price when the matching Global stock count is
 * zero and shifts the info text panel to fit. In city 0, the last child of a slot's info panel is
 * shown only while the item's upgrade level is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class UpgradeMenuState : MenuState {

      /// <summary>
      /// Applies the locked or unlocked look to slot productID of productUpgradeDetails[0];
      /// availability true means unlocked. The shared widgets are set first, then one of two switch
      /// blocks adds extras keyed on the pair (Global.cityID, productID). productID must be a valid
      /// index in both upgradeDetailsForProduct and the city's productUpgrade array, and
      /// Global.cityID must index UpgradeManager.productUpgradePerCity, or the lookups throw.
      /// </summary>
      private void SetProductAvailabilty( int productID,bool availability ) {
            // The info panel and image are toggled only while upgradeLevel is at most
            // maxUpgradeLevel. For example, level 3 with max 3 still toggles, but level 4 with max
            // 3 leaves both objects in whatever state they already had.
            if ( UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel <= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].maxUpgradeLevel ) {
                  productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.SetActive( availability );
                  productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemImage.gameObject.SetActive( availability );
            }

            // Unlike the panel above, the lock image and caption are always set, as the inverse of
            // availability, whatever the upgrade level.
            productUpgradeDetails[0].upgradeDetailsForProduct[productID].lockImgObj.SetActive( !availability );
            productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.gameObject.SetActive( !availability );

            // Locked branch: writes the caption, then possibly a gold unlock cost. The caption is
            // the localized "itemUnlockLvl" text, a space, then the product's unlockLevel; for
            // unlockLevel 7 it ends in " 7".
            if ( !availability ) {
                  // Language is chosen by comparing Global.oldLanguageSelected with the literal
                  // "Arabic", so any other value takes the plain branch below.
                  if ( Global.oldLanguageSelected == "Arabic" ) {
                        // For Arabic, the whole joined caption, number included, is passed through
                        // the ArabicSupport call with both flags false before it is assigned.
                        productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.text = ArabicSupport.ArabicFixer.Fix( Localization.Get("itemUnlockLvl") + " " + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].unlockLevel,false,false );

                        // Alignment only moves from MiddleLeft to MiddleRight, and any other
                        // alignment is left as it is. Nothing in these methods moves it back for
                        // other languages, so a caption that was right-aligned once stays
                        // right-aligned in later calls.
                        if ( productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.alignment == TextAnchor.MiddleLeft ) {
                              productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.alignment = TextAnchor.MiddleRight;
                        }
                  }
                  else {
                        // Other languages get the same caption without the ArabicSupport call or
                        // the alignment change.
                        productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.text = Localization.Get("itemUnlockLvl") + " " + UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].unlockLevel;
                  }

                  // Only the listed (city, product) pairs get a gold unlock cost: city 0 products
                  // 4 and 5; cities 1 to 5, 11, 12 and 14 product 2; cities 6 and 7 product 0;
                  // city 9 product 3; city 10 product 5; and city 13 product 4. Cities 8 and 15 to
                  // 23 have empty cases, and a cityID outside 0 to 23 matches no case, so
                  // gemForUnlock keeps its previous text.
                  switch ( Global.cityID) {
                        case 0:
                              // City 0 is the only city with two products listed; each takes its
                              // cost from its own productUpgrade entry.
                              if ( productID == 4 || productID == 5 ) {
                                    // The cost shown is upgradeCostGolds[0], the first entry, not
                                    // the entry for the current upgradeLevel. Only the label text
                                    // is set here, not its visibility.
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();
                              }
                              break;
                        case 1:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 2:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 3:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 4:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 5:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        // Cities 6 and 7 put the unlock cost on product 0, the first slot.
                        case 6:
                              if ( productID == 0 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 7:
                              if ( productID == 0 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        // City 8 sets no unlock cost, although the unlocked switch below does
                        // handle product 3 for this city.
                        case 8:
                              break;
                        case 9:
                              if ( productID == 3 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 10:
                              if ( productID == 5 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 11:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 12:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 13:
                              if ( productID == 4 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        case 14:
                              if ( productID == 2 ) {
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForUnlock.text = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeCostGolds[0].ToString();

                              }
                              break;
                        // Cases 15 to 23 do nothing and behave the same as a cityID with no case.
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
            else {
                  // Unlocked branch: the caption is emptied here as well as hidden above, so no
                  // text from an earlier locked call is kept.
                  productUpgradeDetails[0].upgradeDetailsForProduct[productID].unlockLevelText.text = string.Empty;
                  // Each city from 0 to 14 has one refill product, each tied to its own Global
                  // count and UpgradeManager refill table: city 0 product 5; cities 1 to 5, 11, 12
                  // and 14 product 2; cities 6 and 7 product 0; cities 8 and 9 product 3; city 10
                  // product 5; and city 13 product 4. Cities 15 to 23, and values outside 0 to 23,
                  // change nothing beyond the cleared caption.
                  switch ( Global.cityID ) {
                        case 0:
                              if ( productID == 5 ) {
                                    // Every refill block follows this pattern: newVector starts at
                                    // zero but is always overwritten by one of the two branches
                                    // before it is used.
                                    Vector2 newVector = Vector2.zero;
                                    // A stock count of exactly zero shows the refill price group,
                                    // which is the parent of gemForRefill. Any other count hides
                                    // it.
                                    if ( Global.SI_2_Count == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          // The price is looked up by the product's current
                                          // upgradeLevel, so refillCostSI2 needs at least
                                          // upgradeLevel + 1 entries; upgradeLevel 2 shows
                                          // refillCostSI2[2]. A level past the end of the array
                                          // throws before the position is set.
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostSI2[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          // With the price visible, the info text's parent goes to
                                          // y = -37; without it, to y = -55, 18 units lower. x
                                          // stays at -42 in both cases.
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          // The hidden-price position -55 is shared by every
                                          // city's refill block, so changing the layout means
                                          // editing each case.
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    // localPosition is set on the RectTransform of itemInfoText's
                                    // parent; assigning the Vector2 converts it to a Vector3 with
                                    // z set to 0.
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }

                              // City 0 also toggles the last child of itemInfo for each productID
                              // from 1 upward; product 0 is left alone. The child is found at
                              // index childCount - 1, so itemInfo needs at least one child, and
                              // reordering its children changes which object is toggled.
                              if ( productID >= 1 ) {
                                    // At upgradeLevel 0 the child is shown, except that product 5
                                    // shows it only while refilledOnceSI1 is false. For example:
                                    // product 5 at level 0 with refilledOnceSI1 true is hidden;
                                    // product 3 at level 0 is shown; product 3 at level 1 is
                                    // hidden.
                                    if ( UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel == 0 ) {
                                          if ( productID == 5 ) {
                                                // refilledOnceSI1 is only read in this file, never
                                                // written, so its current value when the call runs
                                                // decides product 5's child.
                                                if ( !refilledOnceSI1) {
                                                      productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.GetChild( productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( true );
                                                }
                                                else {
                                                      productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.GetChild( productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( false );
                                                }
                                          }
                                          else {
                                                productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.GetChild( productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( true );
                                          }
                                    }
                                    else {
                                          // Any upgradeLevel other than 0 hides the child for
                                          // every product from 1 upward, including product 5.
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.GetChild( productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( false );
                                    }
                              }



                              break;
                        // Cities 1 to 14 repeat the city 0 refill block with a different product
                        // index, stock count and cost table, but none of them touches the last
                        // itemInfo child.
                        case 1:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;

                                    if ( Global.ChocolateTruffleCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          // With ChocolateTruffleCount 0 and upgradeLevel 1, the
                                          // label shows refillCostChoclateTruffle[1] and the panel
                                          // moves to (-42, -37).
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostChoclateTruffle[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }


                              break;
                        case 2:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;




                                    // Same rule using ChurrosCount and refillCostChurros; a count
                                    // of 3 hides the price group and drops the panel to (-42,
                                    // -55).
                                    if ( Global.ChurrosCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }



                              break;
                        case 3:

                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.DonutCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostDonuts[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        case 4:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.CookiesCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        case 5:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.AsianPuddingCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostAsianPudding[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector ;
                              }
                              break;
                        case 6:
                              if ( productID == 0 ) {
                                    Vector2 newVector = Vector2.zero;
                                    // City 6 reads BBQKeyLimePieCount and refillCostBBQ_KeyLime
                                    // for product 0, the same slot that has its unlock cost in the
                                    // locked branch.
                                    if ( Global.BBQKeyLimePieCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostBBQ_KeyLime[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }



                              break;
                        case 7:
                              if ( productID == 0 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.BreakfastDanishPastryCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostDanishPastry[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }


                              break;
                        // City 8 uses product 3 here, while its locked case above sets no unlock
                        // cost for any product.
                        case 8:
                              if ( productID == 3 ) {
                                    Vector2 newVector = Vector2.zero;

                                    if ( Global.CupCakeCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostCupcake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        case 9:
                              if ( productID == 3 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.CakePopCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostCakePop[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        // City 10 is tied to product 5, the same product that gets an unlock cost
                        // in the locked branch.
                        case 10:
                              if ( productID == 5 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.BubbleTeaFortuneCookiesCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillBubbleTeaFortuneCookies[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }



                              break;
                        case 11:

                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.FishAndChipsCherryTratCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostCherryTrat[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector ;
                              }



                              break;
                        case 12:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.AlpineBlackForestCakeCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostBlackForestCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        case 13:
                              // City 13 uses product 4, which matches its locked case.
                              if ( productID == 4 ) {
                                    Vector2 newVector = Vector2.zero;
                                    if ( Global.TapasTresLechesCakeCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostTresLechesCake[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();

                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }

                              break;
                        case 14:
                              if ( productID == 2 ) {
                                    Vector2 newVector = Vector2.zero;
                                    // City 14 reads TessaractChurrosCount and its own refill
                                    // table, separate from the ChurrosCount used for city 2.
                                    if ( Global.TessaractChurrosCount == 0 ) {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( true );
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.text = UpgradeManager.refillCostTessaractChurros[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[productID].upgradeLevel].ToString();
                                          newVector = new Vector2( -42f,-37f );
                                    }
                                    else {
                                          productUpgradeDetails[0].upgradeDetailsForProduct[productID].gemForRefill.transform.parent.gameObject.SetActive( false );
                                          newVector = new Vector2( -42f,-55f );
                                    }
                                    productUpgradeDetails[0].upgradeDetailsForProduct[productID].itemInfoText.transform.parent.GetComponent<RectTransform>().localPosition = newVector;
                              }
                              break;
                        // Cases 15 to 23 leave the unlocked slot with only its cleared caption.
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
      }

      /// <summary>
      /// Kitchen counterpart of SetProductAvailabilty, working on kitchenUpgradeDetails[0] and
      /// UpgradeManager.applianceUpgradePerCity. It has no refill prices and no unlock costs; its
      /// only city-specific step is the city 0 child toggle in the unlocked branch. applianceID and
      /// Global.cityID must be valid indices into those arrays.
      /// </summary>
      private void SetKitchenApplianceAvailabilty( int applianceID,bool availability ) {
            // Unlike the product version there is no maxUpgradeLevel check, so the info panel and
            // image always follow availability.
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemInfo.SetActive( availability );
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemImage.gameObject.SetActive( availability );


            // The lock image and caption always take the opposite state, so exactly one of the two
            // looks is active after each call.
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].lockImgObj.SetActive( !availability );
            kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.gameObject.SetActive( !availability );




            // Locked appliances get the same caption format as products, with the same Arabic
            // handling.
            if ( !availability ) {
                  if ( Global.oldLanguageSelected == "Arabic" ) {
                        // The number comes from applianceUpgrade's unlockLevel rather than
                        // productUpgrade's.
                        kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.text = ArabicSupport.ArabicFixer.Fix( Localization.Get("itemUnlockLvl") + " " + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[applianceID].unlockLevel,false,false );

                        // As for products, alignment only moves from MiddleLeft to MiddleRight and
                        // is not restored for other languages.
                        if ( kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.alignment == TextAnchor.MiddleLeft ) {
                              kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.alignment = TextAnchor.MiddleRight;
                        }
                  }
                  else {
                        kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.text = Localization.Get("itemUnlockLvl") + " " + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[applianceID].unlockLevel;
                  }
                  
            }
            else {
                  // Clearing the caption leaves no unlock-level text once the appliance is
                  // available.
                  kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].unlockLevelText.text = string.Empty;
                  // Only city 0 has a case; every other cityID leaves the unlocked slot with just
                  // the shared toggles above.
                  switch ( Global.cityID ) {
                        case 0:
                              // For appliances 3 and up, the last child of itemInfo is shown at
                              // upgradeLevel 0 and hidden at any higher level; appliances 0 to 2
                              // are not touched. For example, appliance 4 shows it at level 0 and
                              // hides it at level 2. The child is picked at childCount - 1, so
                              // itemInfo needs at least one child.
                              if ( applianceID >= 3 ) {
                                    if ( UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[applianceID].upgradeLevel == 0 ) {
                                          kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemInfo.transform.GetChild( kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( true );
                                    }
                                    else {
                                          kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemInfo.transform.GetChild( kitchenUpgradeDetails[0].upgradeDetailsForKitchen[applianceID].itemInfo.transform.childCount - 1 ).gameObject.SetActive( false );
                                    }
                              }
                              break;
                  }


            }
      }


}
