/*
 * Handles the release of a dragged item in the waffle kitchen, and keeps unlocked items and their
 * sprites in step with the current city's upgrades. On mouse-up it first puts the picked-up source
 * item's visuals back. It then raycasts from the dragged object to find what it landed on (plate,
 * slab, customer, storage container or dust bin) and sends the drop to placement, order matching,
 * storage or disposal. Last, it plays a drop sound chosen by the object's kind and ID and resets
 * the per-drop flags. The drag state is shared through fields such as selectedObject,
 * itemSelected, isItemSelected, moved, matched, wrongDelivery and canMatchWithCustomers. Separate
 * methods unlock items once the level number reaches their unlock level, and refresh sprites,
 * prices and XP from each item's upgrade level.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;

public partial class WaffleKitchenManager : MonoBehaviour {

	/// <summary>
	/// Works in three stages: restore the source visuals, resolve the drop target, then play sounds
	/// and reset flags. The early returns below (result screen, no entry, "BG Overlay") skip the
	/// flag reset at the end, so moved, matched, wrongDelivery and the others keep their values
	/// until the next drop.
	/// </summary>
	public void OnMouseUpCustom1()
	{
		// Cleared first; it is set back to true only when a dragged copy is destroyed on a plate
		// or slab below.
		this.doScale = false;
		if (this.itemSelected != null)
		{
			// A source named exactly "Item" is reactivated, and its parent's sprite renderer is
			// switched back on.
			if (this.itemSelected.transform.name.Equals("Item"))
			{
				this.itemSelected.SetActive(value: true);
				this.itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
			}
			// Find returns null when the parent has no "Shadow" child, so both the parent and the
			// child are checked before the shadow is shown.
			if (this.itemSelected.name.Equals("Main Beverage") && this.itemSelected.transform.parent != null && this.itemSelected.transform.parent.Find("Shadow") != null)
			{
				this.itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(value: true);
				SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
			}
		}
		// Any storage item whose BoxCollider is disabled gets its third child (index 2) shown with
		// the waffle sprite for the city's current waffle upgrade level. For example, level 2 uses
		// wafflesOverM_PlateSprite[2]. Each storage item needs at least three children.
		for (int i = 0; i < this.StorageItems.Length; i++)
		{
			if (!this.StorageItems[i].GetComponent<BoxCollider>().enabled)
			{
				this.StorageItems[i].transform.GetChild(2).gameObject.SetActive(value: true);
				this.StorageItems[i].transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = WaffleMaker.instance.wafflesOverM_PlateSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Waffle].upgradeLevel];
			}
		}
		// Everything below runs only while a dragged object exists.
		if (this.selectedObject != null)
		{
			// Puts every slab back to platesOrignalScale in x and y and keeps its own z.
			for (int j = 0; j < this.slab.Length; j++)
			{
				this.slab[j].transform.localScale = new Vector3(this.platesOrignalScale, this.platesOrignalScale, this.slab[j].transform.localScale.z);
			}
			// Undoes the hover scale on the one highlighted object and forgets it, so the next
			// drag starts with no object scaled.
			if (this.scaledObj != null && this.scaledObj.objTransform != null)
			{
				this.scaledObj.objTransform.transform.localScale = new Vector3(this.scaledObj.originalScale, this.scaledObj.originalScale, this.scaledObj.objTransform.transform.localScale.z);
				this.scaledObj = null;
			}
			GameObject droppedDish = null;
			GameObject droppedProduct = null;
			GameObject droppedIngredient = null;
			// Sorts the dragged object by component, checked in order: ProductManager first, then
			// IngredientDetails, then ProductDetails. At most one of the three locals is set, and
			// the sound block at the end reads it.
			if (this.selectedObject != null)
			{
				if (this.selectedObject.GetComponent<ProductManager>())
				{
					droppedDish = this.selectedObject;
				}
				else if (this.selectedObject.GetComponent<IngredientDetails>())
				{
					droppedIngredient = this.selectedObject;
				}
				else if (this.selectedObject.GetComponent<ProductDetails>())
				{
					droppedProduct = this.selectedObject;
				}
			}
			// Leaves before any drop handling and before the flag reset while the result screen is
			// open or entry is not allowed.
			if (this.resultScreen.activeSelf || !GameManager.canGoInside)
			{
				return;
			}
			// Only SelectAndPut is handled; other input types skip straight to the flag reset.
			if (this.inputType == InputType.SelectAndPut)
			{
				// moved means the object was dragged and the drop target is looked up; otherwise
				// the release counts as a tap, and the else branch discards the selection.
				if (this.moved)
				{
					// The ray starts at the object's x and y at z = -5 and travels 5 units along
					// +z, so it can only hit colliders between z = -5 and z = 0. For example, an
					// object at (1.2, -0.5, 3) casts from (1.2, -0.5, -5) to (1.2, -0.5, 0). When
					// nothing is hit, no branch runs and only the reset below applies.
					Vector3 position = new Vector3(this.selectedObject.transform.position.x, this.selectedObject.transform.position.y, -5f);
					if (Physics.Raycast(position, Vector3.forward, out this.hit1, 5f))
					{
						// A hit on the background overlay ends the method with the selection left
						// as it is.
						if (this.hit1.collider.gameObject.name.Equals("BG Overlay"))
						{
							return;
						}
						// Plates match on a substring, but anything containing "PlateChunk" is
						// excluded, because that name also contains "Plate".
						if (this.hit1.collider.gameObject.name.Contains("Plate") && !this.hit1.collider.gameObject.name.Contains("PlateChunk"))
						{
							if (this.selectedObject != null)
							{
								// A dragged object with no picked source item is placed by
								// PutSelectedToTarget1. When a source item is held, the copy is
								// put back to scaleX/scaleY and destroyed, the source is shown
								// again, and the stored scale is zeroed.
								if (!this.isItemSelected)
								{
									this.PutSelectedToTarget1(this.hit1.collider.transform);
								}
								else
								{
									if (this.isItemSelected)
									{
										this.itemSelected.SetActive(value: true);
										this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
										this.itemSelected = null;
									}
									this.isItemSelected = false;
									if (this.selectedObject != null)
									{
										this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
										UnityEngine.Object.Destroy(this.selectedObject);
										this.scaleX = 0f;
										this.scaleY = 0f;
										this.doScale = true;
										this.selectedObject = null;
									}
								}
							}
						}
						else if (this.hit1.collider.gameObject.name.Contains("Slab"))
						{
							if (this.selectedObject != null)
							{
								if (!this.isItemSelected)
								{
									this.PutSelectedToTarget1(this.hit1.collider.transform);
								}
								else
								{
									if (this.isItemSelected)
									{
										this.itemSelected.SetActive(value: true);
										this.itemSelected = null;
									}
									this.isItemSelected = false;
									if (this.selectedObject != null)
									{
										this.selectedObject.transform.localScale = new Vector3(this.scaleX, this.scaleY, this.selectedObject.transform.localScale.z);
										UnityEngine.Object.Destroy(this.selectedObject);
										this.scaleX = 0f;
										this.scaleY = 0f;
										this.doScale = true;
										this.selectedObject = null;
									}
								}
							}
						}
						else if (this.hit1.collider.gameObject.name.Contains("Customer"))
						{
							// A match is tried only when the customer is neither arriving nor
							// leaving and matching is still allowed. CheckProduct receives the
							// picked source item's transform, and this.matched, read right after,
							// decides the outcome.
							Transform customer = this.hit1.collider.transform;
							MoveCustomer customerMovement = customer.GetComponent<MoveCustomer>();
							if (!customerMovement.isComing && !customerMovement.isGoing && this.canMatchWithCustomers)
							{
								this.CheckProduct(customer, this.itemSelected.transform);
							}
							// Matching is cleared after one attempt, so a later drop needs
							// canMatchWithCustomers set again before it can match.
							this.canMatchWithCustomers = false;
							// On a miss the source item is shown again and the dragged copy goes
							// through resetSelected1.
							if (!this.matched)
							{
								if (this.isItemSelected)
								{
									this.itemSelected.SetActive(value: true);
									this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
								}
								this.isItemSelected = false;
								if (this.selectedObject != null)
								{
									this.resetSelected1();
								}
							}
							else
							{
								// On a match the customer order scale is reset, and every entry in
								// scaleCustomers goes back to its stored x/y scale with z = 1.
								this.ResetCustomerOrderScale();
								for (int k = 0; k < this.scaleCustomers.Length; k++)
								{
									this.scaleCustomers[k].customerobj.localScale = new Vector3(this.scaleCustomers[k].originalScaleX, this.scaleCustomers[k].originalScaleY, 1f);
									this.customerScaledObj = null;
								}
							}
							this.matched = false;
						}
						else if (this.hit1.collider.gameObject.name.Contains("Storage"))
						{
							// The container's StorageDetails.ID indexes storageContainerTop, whose
							// lid is drawn at sorting order 13.
							Transform storageContainer = this.hit1.collider.transform;
							int storageID = this.hit1.collider.gameObject.GetComponent<StorageDetails>().ID;
							this.storageContainerTop[storageID].GetComponent<SpriteRenderer>().sortingOrder = 13;
							// Only dragged objects whose name does not contain "Item" can be
							// stored. Of those, only slab dishes are checked further; anything
							// else just sets shouldMove.
							if (this.selectedObject != null && !this.selectedObject.name.Contains("Item"))
							{
								if (this.selectedObject.name.Contains("Slab"))
								{
									List<int> ingredientIDs = this.selectedObject.GetComponent<ProductManager>().ingredientIDs;
									// A slab dish is stored only when it holds one of ingredient
									// IDs 62, 63, 65 or 58 and the container's first child has an
									// empty ingredient list.
									if (ingredientIDs.Contains(62) || ingredientIDs.Contains(63) || ingredientIDs.Contains(65) || ingredientIDs.Contains(58))
									{
										if (storageContainer.GetChild(0).GetComponent<ProductManager>().ingredientIDs.Count <= 0)
										{
											storageContainer.GetChild(0).gameObject.SetActive(value: true);
											this.PutSelectedToTarget(storageContainer);
											// ingredientIDs refers to the list held by the dragged
											// dish's ProductManager, so this empties that dish's
											// list after it is placed.
											ingredientIDs.Clear();
										}
										else
										{
											// Each active lid raised above storageContainerTopYPos
											// slides back down over 0.2 s. The dragged object is
											// scaled back to 1 over 0.1 s and drawn at order 13.
											for (int l = 0; l < this.storageContainerTop.Length; l++)
											{
												if (this.storageContainerTop[l].transform.position.y > this.storageContainerTopYPos && this.storageContainerTop[l].activeSelf)
												{
													this.storageContainerTop[l].transform.DOLocalMoveY(this.storageContainerTopYPos, 0.2f);
													this.selectedObject.transform.DOScaleX(1f, 0.1f);
													this.selectedObject.transform.DOScaleY(1f, 0.1f);
													this.storageContainerTop[l].GetComponent<SpriteRenderer>().sortingOrder = 13;
												}
											}
											// shouldMove is set on every storage drop that does
											// not store the dish.
											this.shouldMove = true;
										}
									}
									else
									{
										for (int m = 0; m < this.storageContainerTop.Length; m++)
										{
											if (this.storageContainerTop[m].transform.position.y > this.storageContainerTopYPos && this.storageContainerTop[m].activeSelf)
											{
												this.storageContainerTop[m].transform.DOLocalMoveY(this.storageContainerTopYPos, 0.2f);
												this.selectedObject.transform.DOScaleX(1f, 0.1f);
												this.selectedObject.transform.DOScaleY(1f, 0.1f);
												this.storageContainerTop[m].GetComponent<SpriteRenderer>().sortingOrder = 13;
											}
										}
										this.shouldMove = true;
									}
								}
								else
								{
									this.shouldMove = true;
								}
							}
							else
							{
								this.shouldMove = true;
							}
						}
						else if (this.hit1.collider.gameObject.name.Contains("DustBin"))
						{
							// Disposal is handed to HandleDustBin.
							this.HandleDustBin();
						}
						else
						{
							// Any other collider returns the selection through resetSelected1.
							this.isItemSelected = false;
							if (this.selectedObject != null)
							{
								this.resetSelected1();
							}
						}
					}
				}
				else
				{
					// A tap without a drag: the selection is reset and then destroyed, so no
					// dragged copy stays behind.
					if (this.selectedObject != null)
					{
						this.resetSelected1();
						UnityEngine.Object.Destroy(this.selectedObject);
						this.selectedObject = null;
					}
					if (this.isItemSelected)
					{
						this.isItemSelected = false;
						this.canMatchWithCustomers = false;
						// The shadow index is totalCakeSlices - CupCakeCount, clamped at 0 from
						// below only. For example, 6 slices and 4 cupcakes give shadowObj[2]. The
						// index must stay below the length of shadowObj.
						if (this.itemSelected.name.Contains("SpecialItem2"))
						{
							int shadowIndex = Global.totalCakeSlices - Global.CupCakeCount;
							if (shadowIndex < 0)
							{
								shadowIndex = 0;
							}
							SpecialItem2.instance.shadowObj[shadowIndex].gameObject.SetActive(value: true);
							SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
						}
						// The renderer is checked first because not every selectable item carries
						// a SpriteRenderer.
						if (this.itemSelected.GetComponent<SpriteRenderer>() != null)
						{
							this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
						}
						this.itemSelected.SetActive(value: true);
						this.itemSelected = null;
					}
					else if (this.itemSelected != null)
					{
						this.itemSelected.SetActive(value: true);
						if (this.itemSelected.GetComponent<SpriteRenderer>() != null)
						{
							this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
						}
						this.itemSelected = null;
						this.isItemSelected = false;
					}
					this.canMatchWithCustomers = false;
				}
			}
			// These two flags are cleared after every drop that gets this far, whatever the target
			// was.
			this.moved = false;
			this.matched = false;
			// Once no cupcakes remain, the refill object is shown, InGameState recomputes its
			// size, and the first shadow is hidden.
			if (Global.CupCakeCount <= 0)
			{
				if (!this.refillSpecialItem.activeSelf)
				{
					this.refillSpecialItem.SetActive(value: true);
				}
				InGameState.instance.ComputeSize();
				SpecialItem2.instance.shadowObj[0].SetActive(value: false);
			}
			// Drop sounds play only while wrongDelivery is true. It is set back to true at the end
			// of every drop that gets this far, so the sounds play unless it was cleared during
			// this drop. Plate sounds also need playPlatePutDownSound.
			if (droppedDish != null && this.wrongDelivery && this.playPlatePutDownSound)
			{
				if (droppedDish.name.Contains("Slab"))
				{
					SoundManager.instance.PlaySFX(SoundState.SFX_DROP_WAFFLE_ICECREAM_ON_PLATE);
				}
				else
				{
					SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
				}
			}
			if (droppedProduct != null && this.wrongDelivery)
			{
				// Product IDs 368 to 371 each have a sound (368 plays two). Any other product ID
				// plays nothing.
				switch (droppedProduct.GetComponent<ProductDetails>().ID)
				{
				case 369:
				case 370:
					SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_RELEASE);
					break;
				case 371:
					SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
					break;
				case 368:
					SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
					SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
					break;
				}
			}
			if (droppedIngredient != null && this.wrongDelivery && this.shouldPlaySFX)
			{
				// Ingredient sounds also need shouldPlaySFX. IDs not listed here play nothing.
				switch (droppedIngredient.GetComponent<IngredientDetails>().ID)
				{
				case 59:
				case 60:
					SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
					break;
				case 57:
				case 61:
				case 64:
					SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
					break;
				case 58:
				case 62:
				case 63:
				case 65:
					SoundManager.instance.PlaySFX(SoundState.SFX_SYRUP_PICK);
					break;
				}
			}
			// The per-drop flags are reset, with wrongDelivery going back to true, ready for the
			// next drag.
			this.shouldPlaySFX = false;
			this.wrongDelivery = true;
			this.playPlatePutDownSound = false;
		}
	}

	/// <summary>
	/// Puts the picked source item back the same way the start of OnMouseUpCustom1 does, and also
	/// restores the SpecialItem2 shadow. It does not touch selectedObject. With itemSelected null,
	/// only isItemSelected is cleared.
	/// </summary>
	public void EnableItem()
	{
		if (this.itemSelected != null)
		{
			if (this.itemSelected.transform.name.Equals("Item"))
			{
				this.itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
			}
			if (this.itemSelected.name.Equals("Main Beverage") && this.itemSelected.transform.parent != null && this.itemSelected.transform.parent.Find("Shadow") != null)
			{
				this.itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(value: true);
			}
			if (this.itemSelected.name.Contains("SpecialItem2"))
			{
				// Same clamped index as the mouse-up path. For example, 3 slices and 5 cupcakes
				// give -2, which becomes 0.
				int shadowIndex = Global.totalCakeSlices - Global.CupCakeCount;
				if (shadowIndex < 0)
				{
					shadowIndex = 0;
				}
				SpecialItem2.instance.shadowObj[shadowIndex].gameObject.SetActive(value: true);
				SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
			}
			this.itemSelected.SetActive(value: true);
			if (this.itemSelected.GetComponent<SpriteRenderer>() != null)
			{
				this.itemSelected.GetComponent<SpriteRenderer>().enabled = true;
			}
			this.itemSelected = null;
		}
		this.isItemSelected = false;
	}

	/// <summary>
	/// For each unlocked item, the current upgrade level of its upgrade slot picks which chunk set,
	/// product object and sprites are used. For example, at product level 1 the vanilla shake
	/// activates vanilaMilkShakeChunk[1] and gives vanilaMilkShake[1] the price price[1]. After
	/// that, the sprites on slabs and in storage are refreshed.
	/// </summary>
	private void ChangeItemSpriteAccordingToUpgradeLevel()
	{
		// This first value is overwritten in each branch before it is read.
		ProductUpgrade productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1];
		if (Global.VanilaMilkShakeUnlock != 0)
		{
			for (int i = 0; i < this.vanilaMilkShakeChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].obj.Length; i++)
			{
				this.vanilaMilkShakeChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].obj[i].SetActive(value: true);
			}
			productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1];
			this.vanilaMilkShake[productUpgrade.upgradeLevel].GetComponent<ProductDetails>().price = productUpgrade.price[productUpgrade.upgradeLevel];
			this.vanilaMilkShake[productUpgrade.upgradeLevel].GetComponent<ProductDetails>().XP = Products.waffletValinal_MilkShakeXP;
		}
		// The storage appliance is upgrade slot 4. Its capacity at the current level sets how many
		// storage slots get the level's sprites, are activated and lose their lock. For example,
		// capacity 3 covers slots 0 to 2. Slots past the capacity are not changed here.
		if (Global.WaffleDomePlateUnlocked != 0)
		{
			ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
			for (int j = 0; j < applianceUpgrade.capacity[applianceUpgrade.upgradeLevel]; j++)
			{
				this.storageContainerTop[j].GetComponent<SpriteRenderer>().sprite = this.storageTopSprite[applianceUpgrade.upgradeLevel];
				this.storageContainerBase[j].GetComponent<SpriteRenderer>().sprite = this.storageBaseSprite[applianceUpgrade.upgradeLevel];
				this.storageContainerTop[j].SetActive(value: true);
				this.storageContainerBase[j].SetActive(value: true);
				this.StorageItems[j].SetActive(value: true);
				this.StorageLock[j].SetActive(value: false);
			}
		}
		if (Global.ChocolateMilkShakeUnlock != 0)
		{
			for (int k = 0; k < this.cholateMilkShakeChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].obj.Length; k++)
			{
				this.cholateMilkShakeChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel].obj[k].SetActive(value: true);
			}
			productUpgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2];
			this.chocolateMilkShake[productUpgrade.upgradeLevel].GetComponent<ProductDetails>().price = productUpgrade.price[productUpgrade.upgradeLevel];
			this.chocolateMilkShake[productUpgrade.upgradeLevel].GetComponent<ProductDetails>().XP = Products.waffletChocolate_MilkShakeXP;
		}
		// Slab and storage sprites are updated after the product and storage state above.
		this.UpdateWaffleSlabAccordingtoUpgrade();
		this.UpdateStorageItemAccordingtoUpgrade();
		// Each slab's first child holds the ingredient objects. Children without IngredientDetails
		// are skipped. For the syrup IDs (62, 63, 58, 65), the first grandchild, which is the
		// on-ice-cream layer, also gets the level's sprite. Unlisted IDs keep their sprite.
		for (int l = 0; l < this.slab.Length; l++)
		{
			Transform child = this.slab[l].GetChild(0);
			int upgradeSlot = 0;
			IngredientUpgrade ingredientUpgrade;
			for (int m = 0; m < child.childCount; m++)
			{
				if (!child.GetChild(m).GetComponent<IngredientDetails>())
				{
					continue;
				}
				switch (child.GetChild(m).GetComponent<IngredientDetails>().ID)
				{
				case 57:
					upgradeSlot = (int)IngredientsUpgrade.Waffle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = WaffleMaker.instance.wafflesOverM_PlateSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 64:
					upgradeSlot = (int)IngredientsUpgrade.Icecream;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.icecreamSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 60:
					upgradeSlot = (int)IngredientsUpgrade.Strawberry_Ice_Cream;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.strawberryOverPlateSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 61:
					upgradeSlot = (int)IngredientsUpgrade.BlackBerry_IceCream;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.blackberryOverPlateSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 59:
					upgradeSlot = (int)IngredientsUpgrade.Banana_Icecream;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.bananaOverPlateSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 62:
					upgradeSlot = (int)IngredientsUpgrade.Strawberry_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.strawberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					child.GetChild(m).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.strawberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				case 63:
					upgradeSlot = (int)IngredientsUpgrade.Maple_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.mappleSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					child.GetChild(m).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.mappleSyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				case 58:
					upgradeSlot = (int)IngredientsUpgrade.Chocolate_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.chocolateSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					child.GetChild(m).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.chocolateSyrupSpriteOniceceam[ingredientUpgrade.upgradeLevel];
					break;
				case 65:
					upgradeSlot = (int)IngredientsUpgrade.Blueberry_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					child.GetChild(m).GetComponent<SpriteRenderer>().sprite = this.blueberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					child.GetChild(m).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.blueberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				}
			}
		}
	}

	/// <summary>
	/// Each item unlocks once, when levelNo reaches its unlock level and its flag is still 0. The
	/// counter goes up only when a flag changes, so repeating a call with the same level adds
	/// nothing. For example, with unlock level 5, levelNo 5 unlocks the item and levelNo 4 does
	/// not. The checks use ingredient slots 3, 4, 7, 5, 6 and 8, product slots 1 to 3, and
	/// appliance slot 4.
	/// </summary>
	public void CheckForItemUnlocking(int levelNo)
	{
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].unlockLevel && Global.StrawberryUnlock == 0)
		{
			Global.StrawberryUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].unlockLevel && Global.BlackberryUnlock == 0)
		{
			Global.BlackberryUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].unlockLevel && Global.VanilaMilkShakeUnlock == 0)
		{
			Global.VanilaMilkShakeUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].unlockLevel && Global.ChocolateMilkShakeUnlock == 0)
		{
			Global.ChocolateMilkShakeUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].unlockLevel && Global.CupCakeUnlocked == 0)
		{
			Global.CupCakeUnlocked = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].unlockLevel && Global.IceCreanUnlock == 0)
		{
			Global.IceCreanUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].unlockLevel && Global.WaffleStrawberrySyrupUnlock == 0)
		{
			Global.WaffleStrawberrySyrupUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel && Global.WaffleMapleSyrupUnlock == 0)
		{
			Global.WaffleMapleSyrupUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].unlockLevel && Global.WaffleBlueBerrySyrupUnlock == 0)
		{
			Global.WaffleBlueBerrySyrupUnlock = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
		if (levelNo >= UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].unlockLevel && Global.WaffleDomePlateUnlocked == 0)
		{
			Global.WaffleDomePlateUnlocked = 1;
			Global.totalNumberOfItemsUnlocked++;
		}
	}

	/// <summary>
	/// Same sprite refresh as the slab loop, but over the direct children of each
	/// StorageCookedingridients entry. Only IDs 57, 64 and the four syrups are handled; other IDs,
	/// such as 59 to 61, keep their current sprite.
	/// </summary>
	private void UpdateStorageItemAccordingtoUpgrade()
	{
		// Declared once outside the loops; each case overwrites it before use.
		int upgradeSlot = 0;
		IngredientUpgrade ingredientUpgrade;
		for (int i = 0; i < this.StorageCookedingridients.Length; i++)
		{
			Transform cookedStorage = this.StorageCookedingridients[i].transform;
			for (int j = 0; j < cookedStorage.childCount; j++)
			{
				if (!cookedStorage.GetChild(j).GetComponent<IngredientDetails>())
				{
					continue;
				}
				switch (cookedStorage.GetChild(j).GetComponent<IngredientDetails>().ID)
				{
				case 57:
					upgradeSlot = (int)IngredientsUpgrade.Waffle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = WaffleMaker.instance.wafflesOverM_PlateSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 64:
					upgradeSlot = (int)IngredientsUpgrade.Icecream;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = this.icecreamSprite[ingredientUpgrade.upgradeLevel];
					break;
				case 62:
					upgradeSlot = (int)IngredientsUpgrade.Strawberry_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = this.strawberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					cookedStorage.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.strawberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				case 63:
					upgradeSlot = (int)IngredientsUpgrade.Maple_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = this.mappleSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					cookedStorage.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.mappleSyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				case 58:
					upgradeSlot = (int)IngredientsUpgrade.Chocolate_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = this.chocolateSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					cookedStorage.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.chocolateSyrupSpriteOniceceam[ingredientUpgrade.upgradeLevel];
					break;
				case 65:
					upgradeSlot = (int)IngredientsUpgrade.Blueberry_Syrup_Bottle;
					ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeSlot];
					cookedStorage.GetChild(j).GetComponent<SpriteRenderer>().sprite = this.blueberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
					cookedStorage.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sprite = this.blueberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
					break;
				}
			}
		}
	}
}
