/*
 * Finishes a press-and-release in the kitchen. It closes the dustbin lid and clears the tap flag.
 * In SelectAndPut mode it decides where a dragged item lands: after a drag, a short ray cast along
 * +z from the dragged object finds the collider under it, and that collider's name sends the drop
 * to a plate, an oven slot, a customer or the dustbin. A release without a drag only serves the
 * refill popup and resets the selection. Fields shared across the partial class (moved, matched,
 * shouldMove, shouldEnable, itemSelected, selectedObject, isItemSelected) are read and cleared
 * here. shouldMove then picks between the TraverseBack coroutine and EnablePlateParticle.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class PizzaKitchenManager : MonoBehaviour
{
    #region Up and Down Moves

    /// <summary>
    /// Other code must set moved again before each release, because this method clears moved,
    /// matched and isRefillButtonPressed at the end whichever branch ran. shouldMove set in any
    /// branch is used and cleared in the final block, which either starts TraverseBack or enables
    /// the plate particles.
    /// </summary>
    public void OnMouseUpCustom()
    {
        // The dustbin keeps two children, "open" and "close", and after any release only the
        // closed one is shown.
        dustbin.transform.Find("open").gameObject.SetActive(false);
        dustbin.transform.Find("close").gameObject.SetActive(true);
        Global.isTapped = false;
        // Only SelectAndPut does drop handling; in any other input mode only the shared cleanup
        // after this block runs.
        if (inputType == InputType.SelectAndPut)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (moved)
            {
				RaycastHit hit1;

				// The ray starts at z = -5 under the dragged object's x/y and travels forward at
				// most 5 units, so it only finds colliders hit between z = -5 and z = 0. For an
				// object at (2, 1, 3) it starts at (2, 1, -5) and ends at (2, 1, 0). If nothing is
				// hit, none of the drop branches below run.
				Vector3 fwd = new Vector3 (selectedObject.transform.position.x, selectedObject.transform.position.y, -5f);
				if (Physics.Raycast (fwd, Vector3.forward, out hit1, 5)) {
					// A hit on anything other than the popup itself closes an open refill popup as
					// not purchased. The inner if has no braces, so only the popup call depends on
					// both tests.
					if (!hit1.collider.gameObject.name.Equals ("Refill_Popup"))
						if (InGameState.instance.refillPopup.activeSelf)
							InGameState.instance.DisableRefillPopupNotPurchased ();

					// The refill popup opens only when the press began on the refill button and
					// the release also lands on the collider named TruffleRefillButton. The gem
					// cost is read from refillCostChoclateTruffle at the upgrade level of product
					// upgrade 2 for the current city, and the refill button in refillSpecialItem2
					// is hidden while the popup shows.
					if (isRefillButtonPressed && hit1.collider.gameObject.name.Equals ("TruffleRefillButton")) {
						InGameState.instance.refillPopup.SetActive (true);
						InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
						InGameState.instance.refillButton.SetActive (true);
						InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostChoclateTruffle [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].ToString ();
						refillSpecialItem2.SetActive (false);
						SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
					}
					// The names are matched with Contains, so any collider whose name includes
					// "Plate" is handled as a plate.
					if (hit1.collider.gameObject.name.Contains ("Plate")) {
						if (selectedObject != null) {
							// If no item is marked as picked from a station, the dragged object
							// goes straight to PutSelectedToTarget. In city 0 the all-plates pasta
							// flag is recomputed and the missions are checked again.
							if (!isItemSelected) {
								PutSelectedToTarget (hit1.collider.transform);
								if (Global.cityID == 0) {
									//Is Pasta in all the plates
									Global.isPastasInAllPlates = CheckForAllPastaOnPlates ();
									MissionSystemManager.instance.CheckMissions ();
								}
							} else {
								// A table drop is accepted for objects named with "Item" but not
								// "SpecialItem2" outside onboarding. During onboarding it is
								// accepted only at the pizzaInAdvancePlaceItOnTheTableTopMsg step.
								// Everything else falls to the send-back branch near the end.
								if ((!selectedObject.name.Contains ("SpecialItem2") && selectedObject.name.Contains ("Item") && !OnBoarding.instance.onBoardingPlaying) || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg)) {
									Transform endTransform = hit1.collider.transform;

									// The plate's child named "Item" is the copy that receives the
									// product data and sprites below.
									GameObject itemChild = hit1.collider.transform.Find ("Item").gameObject;
									int PlateID = endTransform.GetComponent<PlateDetails> ().ID;

									// The table capacity is read from appliance upgrade 0 at its
									// current level, and plate IDs below it count as usable. For
									// example, capacities {2, 4, 6} at level 1 give 4, so plates 0
									// to 3 qualify.
									ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [0];
									int CurrentTableCapScale = applianceUpgrade.capacity [applianceUpgrade.upgradeLevel];
									// To check if the current Item has data or not.
									if (itemSelected.GetComponent<ProductManager> ().ingredientIDs.Count != 0 || itemSelected.GetComponent<ProductManager> ().productID != -1) {
										// The target plate must be within capacity, empty and
										// unlocked; otherwise the item is sent back.
										if (hit1.collider.transform.GetComponent<PlateDetails> ().ID < CurrentTableCapScale && endTransform.GetComponent<PlateDetails> ().isEmpty && endTransform.GetComponent<PlateDetails> ().isUnlocked) {
											if (itemSelected.transform.parent != null) {
												// A prepared product whose source parent holds a
												// PizzaOven is moved from the oven onto the plate.
												// Unprepared items and items from other sources take
												// the else branch.
												if (itemSelected.transform.parent.GetComponent<PizzaOven> () && selectedObject.GetComponent<ProductManager> ().isItemPrepared) {
													Transform tempChild = selectedObject.transform;
													Transform ingredientParent = null;

													// The first active child of the dragged object is
													// treated as its base. Its IngredientDetails ID (7,
													// 8 or 9) picks the round, square or triangle
													// branch, and only the first active child is
													// examined.
													for (int i = 0; i < tempChild.childCount; i++) {
														if (tempChild.GetChild (i).gameObject.activeSelf) {
															ingredientParent = tempChild.GetChild (i);
															break;
														}
													}
													if (ingredientParent != null) {
														// The flag stays true when no shape branch matches,
														// and the item is then sent back after the branches.
														bool frameForParentChild0 = true;

														//Round
														if (ingredientParent.GetComponent<IngredientDetails> ().ID == 7 && hit1.collider.transform.GetComponent<PlateDetails> ().ID <= 3 && PlateID < CurrentTableCapScale) {
															// Base ID 7, together with a plate ID of at most 3,
															// takes this path. Clearing the flag stops the
															// send-back. The square and triangle branches repeat
															// these steps with itemChild child 1 and child 2 in
															// place of child 0.
															frameForParentChild0 = false;

															hit1.collider.transform.GetComponent<PlateDetails> ().isEmpty = false;
															itemChild.SetActive (true);
															// The product ID, prepared state, price and XP are
															// copied to the plate item. Its sprite renderer is
															// enabled only when the product ID is not -1.
															itemChild.GetComponent<ProductManager> ().productID = selectedObject.GetComponent<ProductManager> ().productID;
															if (itemChild.GetComponent<ProductManager> ().productID != -1)
																itemChild.GetComponent<SpriteRenderer> ().enabled = true;
															itemChild.GetComponent<ProductManager> ().isItemPrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
															itemChild.GetComponent<ProductManager> ().productPrice = selectedObject.GetComponent<ProductManager> ().productPrice;
															itemChild.GetComponent<ProductManager> ().XP = selectedObject.GetComponent<ProductManager> ().XP;

															// For each active topping on the source base, the
															// plate's round layer is switched on. The plate
															// topping with the same IngredientDetails ID is then
															// enabled and first given the source sprite.
															for (int i = 0; i < ingredientParent.childCount; i++) {
																if (ingredientParent.GetChild (i).gameObject.activeSelf) {
																	itemChild.transform.GetChild (0).gameObject.SetActive (true);

																	for (int j = 0; j < itemChild.transform.GetChild (0).transform.childCount; j++) {
																		if (itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<IngredientDetails> ().ID == ingredientParent.GetChild (i).GetComponent<IngredientDetails> ().ID) {
																			itemChild.transform.GetChild (0).transform.GetChild (j).gameObject.SetActive (true);

																			int ing = itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<IngredientDetails> ().ID;
																			// The round base sprite is set to the first cooked
																			// entry again for every matched topping.
																			itemChild.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = roundPizzaBaseCookedSprites [0];
																			itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = ingredientParent.GetChild (i).GetComponent<SpriteRenderer> ().sprite;

																			// Cheese, olive, pepperoni and jalapeno IDs (10, 11,
																			// 12, 13) replace the copied sprite with a cooked
																			// sprite indexed by the current level of ingredient
																			// upgrades 3, 4, 5 and 6. For example, ID 12 at
																			// upgrade 5 level 2 uses
																			// roundPizzaPepperoniCookedSprites[2]. Other topping
																			// IDs keep the copied sprite.
																			switch (ing) {
																			case 10:
																				itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					roundPizzaCheeseCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel];
																				break;

																			case 12:
																				itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					roundPizzaPepperoniCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel];
																				break;

																			case 11:
																				itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					roundPizzaOliveCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel];
																				break;

																			case 13:
																				itemChild.transform.GetChild (0).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					roundPizzaJalapenoCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel];
																				break;
																			}
																		}
																	}
																}
															}
															SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_ON_WOOD);
															// Clearing canMatchWithCustomers here stops a later
															// customer drop from matching during this same
															// release.
															canMatchWithCustomers = false;

															// The table-top variety flag is recomputed only
															// while it is still false, so after it becomes true
															// this branch no longer checks missions.
															if (!Global.isdifferentPizzaOnTableTop) {
																Global.isdifferentPizzaOnTableTop = CheckTableTopForDifferentDishes ();
																MissionSystemManager.instance.CheckMissions ();
															}

															// The oven is reached through itemSelected's parent,
															// so it must be reset before itemSelected is cleared
															// on the following lines.
															itemSelected.transform.parent.GetComponent<PizzaOven> ().ResetAfterPuttingInRightPlace ();
															itemSelected.GetComponent<ProductManager> ().Reset ();
															itemSelected = null;
															isItemSelected = false;

															DestroySelected ();
														}

														//Square
														else if (ingredientParent.GetComponent<IngredientDetails> ().ID == 8 && hit1.collider.transform.GetComponent<PlateDetails> ().ID <= 3 && PlateID < CurrentTableCapScale) {
															// Base ID 8 is the square path, which writes into
															// itemChild child 1.
															frameForParentChild0 = false;

															hit1.collider.transform.GetComponent<PlateDetails> ().isEmpty = false;
															itemChild.SetActive (true);
															itemChild.GetComponent<ProductManager> ().productID = selectedObject.GetComponent<ProductManager> ().productID;
															if (itemChild.GetComponent<ProductManager> ().productID != -1)
																itemChild.GetComponent<SpriteRenderer> ().enabled = true;
															
															itemChild.GetComponent<ProductManager> ().isItemPrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
															itemChild.GetComponent<ProductManager> ().productPrice = selectedObject.GetComponent<ProductManager> ().productPrice;
															itemChild.GetComponent<ProductManager> ().XP = selectedObject.GetComponent<ProductManager> ().XP;

															for (int i = 0; i < ingredientParent.childCount; i++) {
																if (ingredientParent.GetChild (i).gameObject.activeSelf) {
																	itemChild.transform.GetChild (1).gameObject.SetActive (true);

																	for (int j = 0; j < itemChild.transform.GetChild (1).transform.childCount; j++) {
																		if (itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<IngredientDetails> ().ID == ingredientParent.GetChild (i).GetComponent<IngredientDetails> ().ID) {
																			itemChild.transform.GetChild (1).transform.GetChild (j).gameObject.SetActive (true);

																			int ing = itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<IngredientDetails> ().ID;
																			itemChild.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = squarePizzaBaseCookedSprites [0];
																			itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = ingredientParent.GetChild (i).GetComponent<SpriteRenderer> ().sprite;

																			// The base sprite is first set to cooked index 0 and
																			// then replaced by the entry for the level of
																			// ingredient upgrade 1. GetChild(1).parent.parent is
																			// the plate itself, so the left-facing base is
																			// chosen when the plate's name contains "2" or "4".
																			// The toppings below choose the left variant by
																			// PlateID 1 or 3 instead.
																			int spriteIndex = 1;
																			IngredientUpgrade tempIngreUpgrade = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [spriteIndex];
																			if (itemChild.transform.GetChild (1).parent.parent.name.Contains ("2") || itemChild.transform.GetChild (1).parent.parent.name.Contains ("4")) {
																				itemChild.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = instance.squarePizzaBaseCookedLeftSprites [tempIngreUpgrade.upgradeLevel];

																			} else {
																				itemChild.transform.GetChild (1).GetComponent<SpriteRenderer> ().sprite = instance.squarePizzaBaseCookedSprites [tempIngreUpgrade.upgradeLevel];

																			}

																			// On square pizzas, cheese uses a left-facing cooked
																			// sprite on plates 1 and 3. Pepperoni is rotated to
																			// (33, 25, 0) at scale 1 on those plates, and
																			// elsewhere it is unrotated at scale (0.95, 0.95,
																			// 0). Olive and jalapeno have no left-facing
																			// variant.
																			switch (ing) {
																			case 10:
																				if (PlateID == 1 || PlateID == 3) {
																					itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																						squarePizzaCheeseCookedLeftSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel];
																				} else {
																					itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																						squarePizzaCheeseCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel];
																				}
																				break;

																			case 12:
																				itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					squarePizzaPepperoniCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel];
																				if (PlateID == 1 || PlateID == 3) {
																					itemChild.transform.GetChild (1).transform.GetChild (j).transform.localEulerAngles = new Vector3 (33, 25, 0);
																					itemChild.transform.GetChild (1).transform.GetChild (j).transform.localScale = new Vector3 (1, 1, 1);
																				} else {
																					itemChild.transform.GetChild (1).transform.GetChild (j).transform.localEulerAngles = new Vector3 (0, 0, 0);
																					itemChild.transform.GetChild (1).transform.GetChild (j).transform.localScale = new Vector3 (0.95f, 0.95f, 0f);
																				}
																				break;
																			case 11:
																				itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					squarePizzaOliveCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel];
																				break;

																			case 13:
																				itemChild.transform.GetChild (1).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					squarePizzaJalapenoCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel];
																				break;
																			}
																		}
																	}
																}
															}
															SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_ON_WOOD);
															canMatchWithCustomers = false;

															if (!Global.isdifferentPizzaOnTableTop) {
																Global.isdifferentPizzaOnTableTop = CheckTableTopForDifferentDishes ();
																MissionSystemManager.instance.CheckMissions ();
															}

															itemSelected.transform.parent.GetComponent<PizzaOven> ().ResetAfterPuttingInRightPlace ();
															itemSelected.GetComponent<ProductManager> ().Reset ();
															itemSelected = null;
															isItemSelected = false;

															DestroySelected ();
														}

														//Triangle
														else if (ingredientParent.GetComponent<IngredientDetails> ().ID == 9 && hit1.collider.transform.GetComponent<PlateDetails> ().ID <= 3 && PlateID < CurrentTableCapScale) {
															// Base ID 9 is the triangle path, which writes into
															// itemChild child 2.
															frameForParentChild0 = false;

															hit1.collider.transform.GetComponent<PlateDetails> ().isEmpty = false;
															itemChild.SetActive (true);
															itemChild.GetComponent<ProductManager> ().productID = selectedObject.GetComponent<ProductManager> ().productID;
															if (itemChild.GetComponent<ProductManager> ().productID != -1)
																itemChild.GetComponent<SpriteRenderer> ().enabled = true;
															
															itemChild.GetComponent<ProductManager> ().isItemPrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
															itemChild.GetComponent<ProductManager> ().productPrice = selectedObject.GetComponent<ProductManager> ().productPrice;
															itemChild.GetComponent<ProductManager> ().XP = selectedObject.GetComponent<ProductManager> ().XP;

															for (int i = 0; i < ingredientParent.childCount; i++) {
																if (ingredientParent.GetChild (i).gameObject.activeSelf) {
																	itemChild.transform.GetChild (2).gameObject.SetActive (true);

																	for (int j = 0; j < itemChild.transform.GetChild (2).transform.childCount; j++) {
																		if (itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<IngredientDetails> ().ID == ingredientParent.GetChild (i).GetComponent<IngredientDetails> ().ID) {
																			itemChild.transform.GetChild (2).transform.GetChild (j).gameObject.SetActive (true);
																			int ing = itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<IngredientDetails> ().ID;
																			itemChild.transform.GetChild (2).GetComponent<SpriteRenderer> ().sprite = trianglePizzaBaseCookedSprites [0];
																			itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = ingredientParent.GetChild (i).GetComponent<SpriteRenderer> ().sprite;

																			switch (ing) {
																			case 10:
																				itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					trianglePizzaCheeseCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel];
																				break;

																			case 12:
																				itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					trianglePizzaPepperoniCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel];
																				break;

																			case 11:
																				itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					trianglePizzaOliveCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel];
																				break;

																			case 13:
																				itemChild.transform.GetChild (2).transform.GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					trianglePizzaJalapenoCookedSprites [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel];
																				break;
																			}
																		}
																	}
																}
															}
															SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_ON_WOOD);
															canMatchWithCustomers = false;

															if (!Global.isdifferentPizzaOnTableTop) {
																Global.isdifferentPizzaOnTableTop = CheckTableTopForDifferentDishes ();
																MissionSystemManager.instance.CheckMissions ();
															}

															itemSelected.transform.parent.GetComponent<PizzaOven> ().ResetAfterPuttingInRightPlace ();
															itemSelected.GetComponent<ProductManager> ().Reset ();
															itemSelected = null;
															isItemSelected = false;

															DestroySelected ();
														}

														// No shape matched, so the item is flagged to be
														// re-enabled and, if still selected, is sent back by
														// TraverseBack in the final block.
														if (frameForParentChild0) {
															shouldEnable = true;
															if (selectedObject != null) {
																shouldMove = true;
															}
														}

													}

													// This step runs after the oven-to-plate attempt
													// whether or not a shape matched. It ends the
													// table-top onboarding step, restarts its timer and
													// asks for a second customer. The customer start
													// time is set to Time.time minus
													// timeBeforeOnBoarding minus 2; for example, 100 -
													// 30 - 2 gives 68.
													if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime) {
														OnBoarding.instance.previousBoardingID = InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg;
														OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg);
														OnBoarding.instance.disableTimer = false;
														OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
														CustomerHandler.instance.startTime = (Time.time - OnBoarding.instance.timeBeforeOnBoarding) - 2f;
													}

												} else {
													// A plate-to-plate move clears the source plate
													// first and then marks the target plate as full
													// before its sprites are rebuilt.
													if (itemSelected.transform.parent.GetComponent<PlateDetails> ()) {
														itemSelected.transform.parent.GetComponent<PlateDetails> ().ResetPlate ();
														endTransform.GetComponent<PlateDetails> ().isEmpty = false;
														itemChild.SetActive (true);
														itemChild.GetComponent<SpriteRenderer> ().enabled = true;
														int baseInt = -1;
														// baseInt becomes the index of the first active
														// child of the dragged object, and the same index is
														// switched on in the plate item. The square base
														// (index 1) is drawn from cooked or raw sprite sets
														// at the level of ingredient upgrade 1, using
														// left-facing sprites on plates 1 and 3. Other bases
														// copy the source sprite.
														for (int i = 0; i < selectedObject.transform.childCount; i++) {
															if (selectedObject.transform.GetChild (i).gameObject.activeSelf) {
																baseInt = i;
																itemChild.transform.GetChild (baseInt).gameObject.SetActive (true);
																if (baseInt == 1) {
																	int spriteIndex = 1;
																	bool isBasePrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
																	int spriteIndexTemp = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [spriteIndex].upgradeLevel;
																	if (isBasePrepared) {
																		if (PlateID == 1 || PlateID == 3) {
																			itemChild.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite = 
																				squarePizzaBaseCookedLeftSprites [spriteIndexTemp];
																		} else {
																			itemChild.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite = 
																				squarePizzaBaseCookedSprites [spriteIndexTemp];
																		}
																		
																	} else {
																		
																		if (PlateID == 1 || PlateID == 3) {
																			itemChild.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite = squarePizzaBaseLeftSprites [spriteIndexTemp];
																		} else {
																			itemChild.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite = squarePizzaBaseSprites [spriteIndexTemp];
																		}

																	}
																} else {
																	itemChild.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite = selectedObject.transform.GetChild (baseInt).GetComponent<SpriteRenderer> ().sprite;
																}
																break;
															}
														}
														// Toppings are matched by child position j, not by
														// ID, so the source and target bases must list their
														// toppings in the same order.
														for (int j = 0; j < selectedObject.transform.GetChild (baseInt).childCount; j++) {
															if (selectedObject.transform.GetChild (baseInt).GetChild (j).gameObject.activeSelf) {
																// Only cheese (ID 10) on a square base is redrawn.
																// It uses the level of ingredient upgrade 3 and
																// picks cooked or raw and left or normal sprites.
																// Every other topping, and cheese on other bases,
																// copies the source sprite.
																int ingUpGradeID = 3;
																IngredientUpgrade ingUpGradeTemp = UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [ingUpGradeID];
																itemChild.transform.GetChild (baseInt).GetChild (j).gameObject.SetActive (true);
																int ing = itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<IngredientDetails> ().ID;
																if (ing == 10) {
																	bool isBasePrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
																	if (baseInt == 1) {
																		if (isBasePrepared) {
																			if (PlateID == 1 || PlateID == 3) {
																				itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					squarePizzaCheeseCookedLeftSprites [ingUpGradeTemp.upgradeLevel];
																			} else {
																				itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = 
																					squarePizzaCheeseCookedSprites [ingUpGradeTemp.upgradeLevel];

																			}
																		} else {
																			if (PlateID == 1 || PlateID == 3) {
																				itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = instance.squarePizzaCheeseLeftSprites [ingUpGradeTemp.upgradeLevel];

																			} else {
																				itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = instance.squarePizzaCheeseSprites [ingUpGradeTemp.upgradeLevel];

																			}
																		}
																	} else {
																		itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = selectedObject.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite;
																	}

																} else {
																	itemChild.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite = selectedObject.transform.GetChild (baseInt).GetChild (j).GetComponent<SpriteRenderer> ().sprite;
																}
															}
														}

														// Unlike the oven branch, this copy also carries
														// pizzaBaseIndex and spriteName across to the plate
														// item.
														itemChild.GetComponent<ProductManager> ().isItemPrepared = selectedObject.GetComponent<ProductManager> ().isItemPrepared;
														itemChild.GetComponent<ProductManager> ().pizzaBaseIndex = selectedObject.GetComponent<ProductManager> ().pizzaBaseIndex;
														itemChild.GetComponent<ProductManager> ().productID = selectedObject.GetComponent<ProductManager> ().productID;
														itemChild.GetComponent<ProductManager> ().productPrice = selectedObject.GetComponent<ProductManager> ().productPrice;
														itemChild.GetComponent<ProductManager> ().XP = selectedObject.GetComponent<ProductManager> ().XP;

														itemChild.GetComponent<ProductManager> ().spriteName = selectedObject.GetComponent<ProductManager> ().spriteName;

														canMatchWithCustomers = false;

														// ingredientContains goes into a new array and a new
														// ingredientIDs list, so the plate item shares
														// neither collection with the source. The list is
														// filled from ingredientContains, not from the
														// source's ingredientIDs.
														int ingredientCount = selectedObject.GetComponent<ProductManager> ().ingredientContains.Length;
														itemChild.GetComponent<ProductManager> ().ingredientContains = new int[ingredientCount];
														itemChild.GetComponent<ProductManager> ().ingredientIDs = new List<int> ();
														for (int i = 0; i < ingredientCount; i++) {
															itemChild.GetComponent<ProductManager> ().ingredientContains [i] = selectedObject.GetComponent<ProductManager> ().ingredientContains [i];
															itemChild.GetComponent<ProductManager> ().ingredientIDs.Add (selectedObject.GetComponent<ProductManager> ().ingredientContains [i]);
														}

														// The source item is reset and the selection cleared
														// before DestroySelected runs. Unlike the oven
														// branch, no sound plays and no mission check runs.
														itemSelected.GetComponent<ProductManager> ().Reset ();
														itemSelected = null;
														isItemSelected = false;
														DestroySelected ();
													} else {
														// Here the source parent is neither an oven holding
														// a prepared product nor a plate, so the item is
														// sent back.
														shouldEnable = true;
														if (selectedObject != null) {
															shouldMove = true;
														}
													}
												}
											}
										} else {
											// An out-of-range, full or locked plate sends the item
											// back.
											shouldEnable = true;
											if (selectedObject != null) {
												shouldMove = true;
											}
										}
									} else {
										// An item with no ingredient IDs and a product ID of -1
										// has no data to place, so it is sent back.
										shouldEnable = true;
										if (selectedObject != null) {
											shouldMove = true;
										}
									}
								} else {
									// Rejected table drops are sent back. During onboarding, each
									// first-order flag for pasta, coffee, lemon tea and garlic
									// bread is checked on its own and moves its tutorial from the
									// drop message to the ready message.
									shouldEnable = true;
									if (selectedObject != null) {
										shouldMove = true;
									}
									if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime) {
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.dropPastaHereMsg);
										OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.pastaReadyToServeMsg);
									}
									if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime) {
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.dropCoffeeHereMsg);
										OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
									}
									if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime) {
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.dropLemonTeaHere);
										OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.lemonTeaReadyToServe);
									}
									if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime) {
										OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.dropGarlicBreadMsg);
										OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.garlicBreadReadyMsg);
									}
								}
							}

						}
					} else if (hit1.collider.gameObject.name.Contains ("Slot")) {
						// An oven slot accepts an "Item" object, but not SpecialItem2, only when
						// the slot's own item is not prepared and the dragged object's spriteName
						// contains the text "10".
						Transform temp = hit1.collider.transform;
						if (selectedObject != null && !selectedObject.name.Contains ("SpecialItem2") && selectedObject.name.Contains ("Item")) {
							if (!temp.Find ("Item").GetComponent<ProductManager> ().isItemPrepared && selectedObject.GetComponent<ProductManager> ().spriteName.Contains ("" + 10)) {
								PizzaOven pizzaOven = temp.GetComponent<PizzaOven> ();
								// The oven must also be empty and unlocked. It is then marked busy
								// and enabled, receives the product ID, price and XP, and starts
								// with the dragged sprite and its spriteName. A Cook quest event
								// is raised and the source plate is reset.
								if (pizzaOven.IsEmpty && pizzaOven.IsUnlocked) {
									pizzaOven.isEmpty = false;
									pizzaOven.enabled = true;
									temp.Find ("Item").GetComponent<ProductManager> ().productID = selectedObject.GetComponent<ProductManager> ().productID;
									temp.Find ("Item").GetComponent<ProductManager> ().productPrice = selectedObject.GetComponent<ProductManager> ().productPrice;
									temp.Find ("Item").GetComponent<ProductManager> ().XP = selectedObject.GetComponent<ProductManager> ().XP;
									pizzaOven.startNow (selectedObject.GetComponent<SpriteRenderer> ().sprite, selectedObject.GetComponent<ProductManager> ().spriteName);
									DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type> (itemSelected.GetComponent<ProductManager> (), e_Quest_Type.Cook, false);
									itemSelected.transform.parent.GetComponent<PlateDetails> ().ResetPlate ();
									itemSelected.GetComponent<ProductManager> ().Reset ();
									itemSelected = null;
									isItemSelected = false;

									// The dragged object is destroyed here rather than through
									// DestroySelected. scaleX and scaleY are zeroed and doScale is
									// set. Clearing selectedObject and never setting shouldMove
									// means the final block plays the plate particles instead of
									// sending the item back.
									selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
									Destroy (selectedObject);

									scaleX = 0;
									scaleY = 0;
									doScale = true;
									selectedObject = null;
									// Onboarding moves from the oven-placement or pizza-in-advance
									// drag step to its matching wait message. Each analytics event
									// is sent only the first time, guarded by its Global flag.
									if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime) {
                                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg)
                                        {
											OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg);
											OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.roundPizzaIsBakingMsg);
											if (!Global.IsFTUE032_L2_FTUEPutItInTheOven_Done) {
												Global.IsFTUE032_L2_FTUEPutItInTheOven_Done = true;
												AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven_done);
											}
                                        }
                                        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceDragMsg)
                                        {
											OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.pizzaInAdvanceDragMsg);
											OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.pizzaInAdvancewaitMsg);
											if (!Global.IsFTUE041_L2_FTUEPutItInTheOven2_Done) {
												Global.IsFTUE041_L2_FTUEPutItInTheOven2_Done = true;
												AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven2_done);
											}
                                        }
									}
									else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaDragMsg)
									{
										// The olive tutorial step also resets previousBoardingID
										// to defaultID before showing the wait message.
										OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaDragMsg);
										OnBoarding.instance.previousBoardingID = InGameBoardingIDs.defaultID;
										OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tomatoSaucePizzaWaitMsg);	
										if (!Global.IsFTUE053_L2_FTUEPutItInTheOven3_Done)
										{
											Global.IsFTUE053_L2_FTUEPutItInTheOven3_Done = true;
											AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven3_done);
										}
                                    }
								} else {

									// A full or locked oven, an already prepared slot item, or a
									// non-matching sprite name sends the item back.
									shouldMove = true;
									shouldEnable = true;
								}
							} else {
								shouldMove = true;
								shouldEnable = true;
							}
						} else {
							shouldMove = true;
							shouldEnable = true;
						}
					} else if (hit1.collider.gameObject.name.Contains ("Customer")) {
						// A customer is only offered the product while not arriving or leaving and
						// while canMatchWithCustomers is set. Bare topping objects are excluded by
						// name plus the current upgrade level; for example, with upgrade 4 at
						// level 2, a name containing "Olive_2" is never checked against the
						// customer.
						Transform customerTransform = hit1.collider.transform;
						MoveCustomer moveCust = customerTransform.GetComponent<MoveCustomer> ();
						if (!moveCust.isComing && !moveCust.isGoing && canMatchWithCustomers) {
							if (!(selectedObject.name.Contains ("PizzaCheese_" + UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel) ||
								selectedObject.name.Contains ("Olive_" + UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel) ||
								selectedObject.name.Contains ("Pepperoni_" + UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel) ||
								selectedObject.name.Contains ("Jalapeno_" + UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel))) {
								CheckProduct (customerTransform, itemSelected.transform);
							}
						}
						// matched is read after CheckProduct. Without a match, the item is reset
						// to its place with checkWithPlate off; with a match, the item is
						// re-enabled and the customer's order scale reset. canMatchWithCustomers
						// and matched are cleared on every customer drop.
						canMatchWithCustomers = false;
						if (!matched) {
							shouldEnable = true;
							if (selectedObject != null) {
								checkWithPlate = false;
								resetSelected ();
							}
						} else {
							EnableItem();
							ResetCustomerOrderScale ();
						}
						matched = false;
					} else if (hit1.collider.gameObject.name.Contains ("DustBin")) {
						HandleDustBin ();
					} else {
						// A hit on any other collider returns the selected object to its place
						// with checkWithPlate off.
						if (selectedObject != null) {
							checkWithPlate = false;
							resetSelected ();
						}
					}

				}
            }
            else
            {
                // A release without a drag re-enables the item and casts a camera ray from the
                // pointer, only to run the same refill popup handling as the drag path. A selected
                // object is then always reset.
                EnableItem();
				Ray ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hitray2;
				if (Physics.Raycast (ray2, out hitray2)) {
					if (!hitray2.collider.gameObject.name.Equals ("Refill_Popup"))
						if (InGameState.instance.refillPopup.activeSelf)
							InGameState.instance.DisableRefillPopupNotPurchased ();

					if (isRefillButtonPressed && hitray2.collider.gameObject.name.Equals ("TruffleRefillButton")) {
						InGameState.instance.refillPopup.SetActive (true);
						InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
						InGameState.instance.refillButton.SetActive (true);
						InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostChoclateTruffle [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].ToString ();
						refillSpecialItem2.SetActive (false);
						SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
					}
				}

                if (selectedObject != null)
                {
                    checkWithPlate = false;
                    resetSelected();
                }
            }
        }
        moved = false;
        matched = false;
		isRefillButtonPressed = false;

		// When no truffles remain and the refill button is hidden, it is shown again, and
		// InGameState.ComputeSize runs afterwards.
		if (Global.ChocolateTruffleCount <= 0 && !refillSpecialItem2.activeSelf) {
			refillSpecialItem2.SetActive (true);
			InGameState.instance.ComputeSize ();
		}


        //Reset the scaling of the plate.
        for (int i = 0; i < slab.Length; i++)
        {
            // Every plate in slab is scaled back to platesOrignalScale on x and y while keeping
            // its own z.
            slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
        // The play-time achievement is checked on every release, whether or not anything was
        // dropped.
        GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);

        // shouldMove is used once here and cleared. shouldEnable is set in the same branches but
        // is not cleared in this method.
        if (shouldMove)
        {
            shouldMove = false;
            StartCoroutine(TraverseBack());
        }
        else
        {
            EnablePlateParticle();
        }
	

		// The cheese and olive onboarding flags are cleared after every release, whatever the
		// input mode.
		isCheeseOnboarding1 = false;
		isCheeseOnboarding2 = false;
		isCheeseOnboarding3 = false;
		isOliveOnboarding = false;
    }
    #endregion

}
