/*
 * Manages the kitchen's waffle slab and serving plates: it skins stacked ingredient sprites by the
 * current city's upgrade levels, lets the player pick an item up as a temporary clone, and drops
 * that clone onto a slab, plate or storage container through ProductManager. The shared drag state
 * is selectedObject (the dragged clone), itemSelected (the hidden source), scaleX/scaleY (the
 * clone's remembered scale), isItemSelected, shouldMove and Index. A Select method must run first
 * so that selectedObject is set. PutSelectedToTarget then either consumes the clone when the
 * target reports matched or falls through to resetSelected. ResetProgress clears all of this,
 * along with customers and cola dispensers.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;

public partial class WaffleKitchenManager : MonoBehaviour 
{

	/// <summary>
	/// Re-skins every child layer of WaffleSlab. It maps the layer's IngredientDetails.ID to an
	/// IngredientsUpgrade slot and reads that slot's upgradeLevel for the current city. That level
	/// indexes the matching sprite array; for example, ice cream at level 2 gets icecreamSprite[2].
	/// Each child needs an IngredientDetails, and any ID not listed keeps its sprite.
	/// </summary>
	void UpdateWaffleSlabAccordingtoUpgrade()
	{
		Transform slab = WaffleSlab.transform;

		int upgradeLevel = 0;
		IngredientUpgrade ingredientUpgrade;

		for(int i=0;i<WaffleSlab.transform.childCount;i++)
		{
			switch(slab.GetChild(i).GetComponent<IngredientDetails>().ID)
			{
			
			case (int)Ingredients.Waffle:
			upgradeLevel = (int)IngredientsUpgrade.Waffle;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			// The waffle sprites come from the WaffleMaker singleton rather than this class.
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = WaffleMaker.instance.wafflesOverSlabSprite[ingredientUpgrade.upgradeLevel];
			break;

			case (int)Ingredients.Icecream:
			upgradeLevel = (int)IngredientsUpgrade.Icecream;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = icecreamSprite[ingredientUpgrade.upgradeLevel];
			break;

			case (int)Ingredients.StrawberrySyrup:
			upgradeLevel = (int)IngredientsUpgrade.Strawberry_Syrup_Bottle;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = strawberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
			// Syrup layers carry a child 0 that draws the syrup over ice cream, so both sprites
			// follow the same level.
			slab.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = strawberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
			break;

			case (int)Ingredients.MappleSyrup:
			upgradeLevel = (int)IngredientsUpgrade.Maple_Syrup_Bottle;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = mappleSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
			slab.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = mappleSyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
			break;

			case (int)Ingredients.BlueberrySyrup:
			upgradeLevel = (int)IngredientsUpgrade.Blueberry_Syrup_Bottle;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = blueberrySyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
			slab.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = blueberrySyrupSpriteOnIcecream[ingredientUpgrade.upgradeLevel];
			break;

			case (int)Ingredients.ChocolateSyrup:
			upgradeLevel = (int)IngredientsUpgrade.Chocolate_Syrup_Bottle;
			ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeLevel];
			slab.GetChild(i).GetComponent<SpriteRenderer>().sprite = chocolateSyrupSpriteOnWaffle[ingredientUpgrade.upgradeLevel];
			slab.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sprite = chocolateSyrupSpriteOniceceam[ingredientUpgrade.upgradeLevel];
			break;
			}
		}
	}


	void DisablePlateParticle()
	{
	}

	/// <summary>
	/// Starts only the dispensers whose parent object is active. colaDrop and StartNow use the same
	/// index i, so colaDrop must line up with colaDispencer.
	/// </summary>
	public void StartPreparingMainBeverage()
	{
		for(int i=0;i<BeverageManager.instance.colaDispencer.Length;i++)
		{
			if(BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.activeSelf)
			{
				BeverageManager.instance.colaDrop[i].gameObject.SetActive(true);
				BeverageManager.instance.StartNow(i);
			}
		}
	}
	/// <summary>
	/// Returns the kitchen to an empty state. Each plate is child 0 of its slab and has its product
	/// data cleared: productID -1, zero price and XP, and no ingredients. Then the waffle slab,
	/// drag state, storage containers, customers, particles and dispensers are reset.
	/// </summary>
	public void  ResetProgress()
	{
		for(int i=0;i<slab.Length;i++)
		{
			slab[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
			ProductManager platesSlab = slab[i].GetChild(0).GetComponent<ProductManager>();
			platesSlab.productID = -1;
			platesSlab.productPrice =  0;
			platesSlab.XP = 0;
			platesSlab.spriteName = string.Empty;
			// Removes the ingredient IDs from the back so the remaining indices stay valid.
			for(int j=platesSlab.ingredientIDs.Count-1;j>=0;j--)
			{
				platesSlab.ingredientIDs.RemoveAt(j);
			}
			platesSlab.ingredientContains = null;
			// Restores the slab tint to opaque white.
			slab[i].transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1.0f);
		}
		WaffleSlab.GetComponent<ProductManager>().Reset();
		WaffleSlab.SetActive(true);
		isItemSelected = false;

		itemSelected = null;
		// A clone still being dragged gets its remembered scale back and is destroyed, so nothing
		// is left floating after the reset.
		if(selectedObject!=null)
		{
			selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
			Destroy(selectedObject);
		}
		// Zeroed scale fields and doScale = true match the state DestroySelected leaves behind.
		scaleX = 0;
		scaleY = 0;
		doScale = true;
		selectedObject = null;
		selectedSlab = -1;

		//Reset Storage containers
		if(Global.WaffleDomePlateUnlocked!=0)
		{
			// Storage reset runs only once the dome plate is unlocked. The loop count is the
			// capacity at the current upgrade level; for example, capacity {2,3,4} at level 1
			// reskins, shows and unlocks 3 containers.
			ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceUpgrades.WafflePlateDome];
			for(int i=0;i<applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];i++)
			{
				storageContainerTop[i].GetComponent<SpriteRenderer>().sprite = storageTopSprite[applianceUpgrade.upgradeLevel];
				storageContainerBase[i].GetComponent<SpriteRenderer>().sprite = storageBaseSprite[applianceUpgrade.upgradeLevel];
				storageContainerTop[i].SetActive(true);
				storageContainerBase[i].SetActive(true);
				StorageLock[i].SetActive(false);
				StorageItems[i].SetActive(true);
			}
		}

		for(int i=0;i<CustomerHandler.instance.Customers.Length;i++)
		{
			CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
		}
		for(int j=0;j<slab.Length;j++)
		{
			// Plates are hidden after being cleared above, so they show up empty when re-enabled.
			slab[j].GetChild(0).gameObject.SetActive(false);
		}
		DisableAllParticles();

		for(int k=0;k < BeverageManager.instance.colaDispencer.Length;k++)
		{
			//cola mechine
			BeverageManager.instance.colaDispencer[k].transform.gameObject.SetActive(false);
			BeverageManager.instance.colaDrop[k].gameObject.SetActive(false);
		}
		//Clear Global customer Details
		CustomerHandler.instance.customerDetails.Clear();
		// Both customer detail lists are cleared so totals do not carry over into the next run.
		CustomerHandler.instance.customerDetailsForTotal.Clear();
	}

	/// <summary>
	/// Does nothing while a clone is already being dragged. It clones the picked plate item, hides
	/// the original and marks it as servable (canMatchWithCustomers). Clones with a sprite are
	/// raised to sorting order 18 and their stacked layers are layered above it.
	/// </summary>
	private void SelectItemFromSlab(Transform itemSelected)
	{
		if(selectedObject== null)
		{
			// The press position keeps scaleOffset as its z value.
			mousePositionPressed = new Vector3(Input.mousePosition.x,Input.mousePosition.y,scaleOffset);
			moved = false;
			
			selectedObject = Instantiate(itemSelected.gameObject);
			scaleX = selectedObject.transform.localScale.x;
			scaleY = selectedObject.transform.localScale.y;
			
			selectedObject.transform.position = itemSelected.position;
			scaleX = itemSelected.localScale.x;
			scaleY = itemSelected.localScale.y;
			this.itemSelected = itemSelected.gameObject;
			// The source is nudged by 0.1 on x and y before being hidden.
			this.itemSelected.transform.position = itemSelected.position + new Vector3(0.1f,0.1f,0);
			this.itemSelected.SetActive(false);
			isItemSelected = true;
			canMatchWithCustomers = true;
			if(selectedObject.GetComponent<SpriteRenderer>().sprite!=null)
			{
				playPlatePutDownSound = true;
				SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
				selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
				// For item stacks, each active layer gets an order by its child name: W 19, the
				// four syrups 20, I 21, B 23, Str 24, Bb 25. A name not listed reuses the previous
				// layer's value, which starts at 19.
				if(selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
				{
					int sortingOrder = 19;
					for(int j=0;j < selectedObject.transform.childCount;j++)
					{
						if(selectedObject.transform.GetChild(j).gameObject.activeSelf)
						{
							switch(selectedObject.transform.GetChild(j).name)
							{
							case "W":
								sortingOrder = 19;
								break;
								
							case "Chs":
								sortingOrder = 20;
								break;
								
							case "Bs":
								sortingOrder = 20;
								break;
								
							case "Ms":
								sortingOrder = 20;
								break;
								
							case "Ss":
								sortingOrder = 20;
								break;
								
							case "I":
								sortingOrder = 21;
								break;
								
							case "B":
								sortingOrder = 23;
								break;
								
							case "Str":
								sortingOrder = 24;
								break;
								
							case "Bb":
								sortingOrder = 25;
								break;
							}
							
							selectedObject.transform.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
							if(selectedObject.transform.GetChild(j).childCount>0)
							{
								// A layer's own child, such as the syrup drizzle over ice cream,
								// sits at 22: above the ice cream and below the B/Str/Bb toppings.
								selectedObject.transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 22;
							}
						}
					}
				}
				
			}
		}
		
	}

	/// <summary>
	/// Also skips while a clone exists. It clones the slab item at its position with no rotation,
	/// forces a 0.9 scale, and blocks serving to customers (canMatchWithCustomers false). This
	/// makes the clone a slab stack that must be placed on a plate or storage first.
	/// </summary>
	private void SelectItemFromWaffleSlab(Transform itemSelected)
	{
		if(selectedObject== null)
		{
			mousePositionPressed =new Vector3(Input.mousePosition.x,Input.mousePosition.y,scaleOffset);
			moved = false;

			selectedObject =Instantiate(itemSelected.gameObject,itemSelected.position,Quaternion.identity);
			if (selectedObject.name.Contains("Ingredients"))
			{
				// Ingredient clones must have a child named "I"; its scale is set explicitly on
				// the clone.
				selectedObject.transform.Find("I").localScale = new Vector3(1.27877f, 1.27877f, 1.27877f);
			}
			// The rename lets the later Contains("Slab") checks in PutSelectedToTarget,
			// ResettItemsSlab and resetSelected treat this clone as a slab stack.
			selectedObject.name = "Slab(Clone)";


			selectedObject.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			scaleX = selectedObject.transform.localScale.x;
			scaleY = selectedObject.transform.localScale.y;
			this.itemSelected = itemSelected.gameObject;
			// A "Cooked Ingredients" source is hidden whole. Otherwise the waffle slab's child
			// layers are hidden while the slab itself stays active. RearrangeWaffleStack or
			// ProductManager.Reset can bring them back.
			if(itemSelected.name.Equals("Cooked Ingredients"))
			{
				itemSelected.gameObject.SetActive(false);
			}
			else
			{
				for(int i=0;i<itemSelected.transform.childCount;i++)
				{
					WaffleSlab.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
			isItemSelected = true;
			canMatchWithCustomers = false;
			if(selectedObject!=null)
			{
				playPlatePutDownSound = true;
				SoundManager.instance.PlaySFX(SoundState.SFX_PICK_WAFFLE_ICECREAM);

				// After the rename above, this test always passes for the new clone.
				if (selectedObject.transform.name.Contains("Slab")  || selectedObject.transform.name.Equals("Slab(Clone)"))
				{
					int sortingOrder = 19;
					for(int j=0;j<selectedObject.transform.childCount;j++)
					{
						if(selectedObject.transform.GetChild(j).gameObject.activeSelf)
						{
							switch(selectedObject.transform.GetChild(j).name)
							{
							case "W":
								sortingOrder = 19;
								break;
								
							case "Chs":
								sortingOrder = 20;
								break;
								
							case "Bs":
								sortingOrder = 20;
								break;
								
							case "Ms":
								sortingOrder = 20;
								break;
								
							case "Ss":
								sortingOrder = 20;
								break;
								
							case "I":
								sortingOrder = 21;
								break;
							}
	
							selectedObject.transform.GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = sortingOrder;
							if(selectedObject.transform.GetChild(j).childCount>0)
							{
								selectedObject.transform.GetChild(j).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 22;
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Needs a non-null selectedObject. It acts only for slab-stack clones: it resets the source
	/// slab's ProductManager, clears the selection and re-shows WaffleSlab.
	/// </summary>
	public void ResettItemsSlab()
	{ 
		if(selectedObject.transform.name.Contains("Slab"))
		{
			itemSelected.GetComponent<ProductManager>().Reset();
			itemSelected = null;
			isItemSelected = false;
			shouldMove = false;
			WaffleSlab.SetActive(true);
		}
	}

	/// <summary>
	/// Returns every plate to platesOrignalScale on x and y, keeping z, but only when a clone was
	/// actually destroyed.
	/// </summary>
	public void DestroySelected()
	{
		if(selectedObject!=null)
		{
			selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
			Destroy(selectedObject);
			scaleX = 0;
			scaleY = 0;
			doScale = true;
			selectedObject = null;
			for(int i=0;i<slab.Length;i++)
			{
			   slab[i].transform.localScale = new Vector3(platesOrignalScale,platesOrignalScale,slab[i].transform.localScale.z);
			}
		}
	}

	/// <summary>
	/// A lighter teardown that leaves scaleX/scaleY, doScale and the plate scales untouched.
	/// Callers reset those themselves where needed.
	/// </summary>
	public void DestroySelectedForWaffleSlabIngriedient()
	{
		if(selectedObject!=null)
		{
			Destroy(selectedObject);
			selectedObject = null;
		}
	}

	/// <summary>
	/// Routes a drop by what is being dragged. A single ingredient onto a slab uses mode 1 with the
	/// slab as the work area. A single ingredient onto a plate uses mode 0 with the plate (child 0)
	/// as the work area. A slab stack onto storage uses mode 2, and onto a plate mode 0. Index 1
	/// marks a slab drop, which makes resetSelected skip restoring the plate scales.
	/// </summary>
	private void PutSelectedToTarget(Transform t)
	{
		Transform workArea = null;
		if(selectedObject.GetComponent<IngredientDetails>())
		{
			if(t.gameObject.name.Contains("Slab"))
			{
                workArea = t;
                Index = 1;
                // In slab mode no transform is passed; only the ingredient ID goes to the slab.
                t.GetComponent<ProductManager>().SetPlateItemsForWaffle(selectedObject.GetComponent<IngredientDetails>().ID,1 , null);
                ReorderSyrypOnStack(t);
            }
			else{
				Index = 0;
				workArea = t.GetChild(0);
				if(!selectedObject.name.Contains("Slab"))
				{
					if(t.name.Contains("Plate") && !t.name.Contains("PlateChunk"))
					{
						// The first plate drop records its ID. Later drops set the flag true only
						// on level 10 and only onto that same plate. For example, plate 3 then 3
						// gives true, but a later drop on plate 5 gives false, and previousPlateID
						// stays 3.
						if(previousPlateID == -1)
						{
							previousPlateID = t.GetComponent<PlateDetails>().ID;
						}
						if(t.GetComponent<PlateDetails>().ID == previousPlateID && Global.levelNumber == 10)
						{
							Global.isLevelCompleteUsingOneTableTop = true;
						}
						else
						{
							Global.isLevelCompleteUsingOneTableTop = false;
						}
					}
					// Ingredients dragged out of a slab stack are not applied to plates here.
					t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForWaffle(selectedObject.GetComponent<IngredientDetails>().ID,0 , selectedObject.transform);
					ReorderSyrypOnStack(t.GetChild(0).transform);
				}
			}
		}
		else if(selectedObject.name.Contains("Slab"))
		{
			Index = 0;
			workArea = t.GetChild(0);
			if(t.gameObject.name.Contains("Storage"))
			{
				t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForWaffle(-1,2,selectedObject.transform);

			}
			else
			{
				t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForWaffle(-1,0, selectedObject.transform);
			}
			ReorderSyrypOnStack(t.GetChild(0).transform);
		}

		// Once the work area reports matched, the clone is consumed according to its name. The
		// order of the tests matters: names with "IngredientWaffle" also contain "Waffle", so that
		// branch must come first.
		if(workArea.GetComponent<ProductManager>().matched)
		{
			if(selectedObject.name.Contains("IceCream_"))
			{
				RestIngridientChunkAfterUsed(selectedObject.GetComponent<IngredientDetails>().ID);
				shouldMove = false;
				DestroySelectedForWaffleSlabIngriedient();
			}
			else if(selectedObject.name.Contains("Slab"))
			{
				// The slab stack moved onto its target, so the source slab is emptied, the static
				// added flag is cleared, and the slab is shown again.
				itemSelected.GetComponent<ProductManager>().Reset();
				itemSelected = null;
				isItemSelected = false;
				ProductManager.added = false;
				shouldMove = false;
				DestroySelectedForWaffleSlabIngriedient();
				WaffleSlab.SetActive(true);
			}
			else if(selectedObject.name.Contains("IngredientWaffle"))
			{
				if(storageIngridient != null)
				{
					// Re-enables the collider on the storage slot the ingredient was taken from.
					storageIngridient.transform.parent.gameObject.GetComponent<BoxCollider>().enabled = true;
				}
				shouldMove = false;
				DestroySelectedForWaffleSlabIngriedient();
				storageIngridient = null;
			}
			else if(selectedObject.name.Contains("Waffle"))
			{
				RestIngridientChunkAfterUsed(selectedObject.GetComponent<IngredientDetails>().ID);
				shouldMove = false;
				// The name is copied before DestroySelectedForWaffleSlabIngriedient nulls
				// selectedObject, because WaffleMaker.Reset still needs it afterwards.
				string name = selectedObject.name + "";
				DestroySelectedForWaffleSlabIngriedient();
				WaffleMaker.instance.Reset(name);
				// The maker's waffle is gone: EnableItem on a later release must not show it again.
				itemSelected = null;
			}
			else if(selectedObject.name.Contains("ChocolateSyrup_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel) ||
			        selectedObject.name.Contains("StrawberrySyrup_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel) ||
			        selectedObject.name.Contains("MapleSyrup_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel) ||
			        selectedObject.name.Contains("BlueberrySyrup_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel)
			        )
			{
				selectedObject.GetComponent<SpriteRenderer>().sprite = null;
				// The ingredient ID is captured before the clone is destroyed and the reference is
				// dropped, so the chunk can still be reset afterwards.
				int index = selectedObject.GetComponent<IngredientDetails>().ID;
				int ID = index;
				Destroy(selectedObject);
				RestIngridientChunkAfterUsed(ID);
				scaleX = 0;
				scaleY = 0;
				doScale = true;
				selectedObject = null;
				shouldMove = false;
			} 
			else if(selectedObject.name.Contains("StrawBerry_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel) ||
			   		 selectedObject.name.Contains("Banana_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel) ||
			  		 selectedObject.name.Contains("Blackberry_"+UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel)
			   	    )
			{
				selectedObject.GetComponent<SpriteRenderer>().sprite = null;
				int index = selectedObject.GetComponent<IngredientDetails>().ID;
				int ID = index;
				Destroy(selectedObject);
				RestIngridientChunkAfterUsed(ID);
				scaleX = 0;
				scaleY = 0;
				doScale = true;
				selectedObject = null;
				shouldMove = false;
			} 
			// Clears matched so the next drop on this work area starts fresh.
			workArea.GetComponent<ProductManager>().matched = false;
		}
		else
		{
			// With no match, checkWithPlate lets resetSelected decide whether an added item still
			// removes the clone.
			shouldMove = true;
			checkWithPlate = true;
			resetSelected();
		}
	}

	/// <summary>
	/// Handles the breakfast-street drop. It passes only the ingredient ID to the plate, then
	/// restores the hidden source, re-enabling the parent renderer for "Item" sources. On a match
	/// only the flag is cleared; otherwise resetSelected1 destroys the clone.
	/// </summary>
	private void PutSelectedToTarget1(Transform t)
	{
		if(selectedObject.GetComponent<IngredientDetails>())
		{
			t.GetChild(0).GetComponent<ProductManager>().SetPlateItemsForBreakfastStreet(selectedObject.GetComponent<IngredientDetails>().ID);
		}
		if(itemSelected != null)
		{
			if(itemSelected.transform.name.Equals("Item"))
			{
				itemSelected.SetActive(true);
				itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
			}

			itemSelected.GetComponent<SpriteRenderer>().enabled = true;
			itemSelected = null;
			canMatchWithCustomers = false;
			moved = false;
			isItemSelected = false;
		}
		if(t.GetChild(0).GetComponent<ProductManager>().matched)
		{
			t.GetChild(0).GetComponent<ProductManager>().matched = false;
		}
		else 
		{
			resetSelected1();
		}
	}

	/// <summary>
	/// When the static ProductManager.added and checkWithPlate are both set, the drop counted, so
	/// both flags are cleared and the clone is removed. Otherwise the clone stays movable.
	/// </summary>
	private void resetSelected()
	{
		if(ProductManager.added && checkWithPlate)
		{
			ProductManager.added = false;
			checkWithPlate = false;
			// ResettItemsSlab reads selectedObject's name, so it must run before DestroySelected
			// nulls it.
			ResettItemsSlab();
			DestroySelected();
		}
		else
		{
			shouldMove = true;
		}
		// Index 0 means a plate or storage drop, so every plate returns to its original scale.
		if(Index == 0)
		{
			for(int i=0;i<slab.Length;i++)
			{
				slab[i].transform.localScale = new Vector3(platesOrignalScale,platesOrignalScale,slab[i].transform.localScale.z);
			}
		}

		// While onboarding is playing, a "place" or "drag on" step is swapped for its follow-up
		// "drag" hint.
		if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrupOnWaffle && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrupOnWaffle);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrup);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrupOnTable && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrupOnTable);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrup);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnTable && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnTable);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToTable);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleToTable_Level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleToTable_Level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleOnTable_Level15);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate_level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate_level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate_level15);
		}
		// This check is a separate if rather than part of the chain above.
		if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragStrawberySyrupOnTable_Level15);
		}
	}

	/// <summary>
	/// Unlike resetSelected, this always destroys the clone and needs selectedObject to be
	/// non-null. It then restores the plate scales and applies the same onboarding swaps.
	/// </summary>
	private void resetSelected1()
	{
		selectedObject.transform.localScale = new Vector3(scaleX,scaleY,selectedObject.transform.localScale.z);
		Destroy(selectedObject);
		scaleX = 0;
		scaleY = 0;
		selectedObject = null;
		doScale = true;
		for(int i=0;i<slab.Length;i++)
		{
			slab[i].transform.localScale = new Vector3(platesOrignalScale,platesOrignalScale,slab[i].transform.localScale.z);
		}
		if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragChocolateSyrupOnWaffle && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrupOnWaffle);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragChocolateSyrup);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragBlueberrySyrupOnTable && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrupOnTable);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragBlueberrySyrup);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnTable && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnTable);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToTable);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleToTable_Level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleToTable_Level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleOnTable_Level15);
		}
		else if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceWaffleOnPlate_level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceWaffleOnPlate_level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToPlate_level15);
		}
		if(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15 && OnBoarding.instance.onBoardingPlaying)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PlaceStrawberySyrupOnTable_Level15);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragStrawberySyrupOnTable_Level15);
		}
	}

	public void ResetPlate()
	{
		for(int i=0;i<slab.Length;i++)
		{
			// Moves each plate back to its slab's local origin.
			slab[i].GetChild(0).transform.localPosition = Vector3.zero;
		}
	}
	/// <summary>
	/// Reactivates each WaffleSlab layer whose ID appears in the slab's ingredientIDs. It never
	/// hides layers, and a repeated ID just activates the same layer again.
	/// </summary>
	public void RearrangeWaffleStack()
	{
		ProductManager waffleSlabManager = WaffleSlab.GetComponent<ProductManager>();
		for(int i=0;i<WaffleSlab.transform.childCount;i++)
		{
			for(int j=0;j<waffleSlabManager.ingredientIDs.Count;j++)
			{
				if(WaffleSlab.transform.GetChild(i).GetComponent<IngredientDetails>().ID == waffleSlabManager.ingredientIDs[j])
				{
					WaffleSlab.transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Acts only when the ice cream layer "I" is active. It finds the first active child that has
	/// its own child (a syrup with a drizzle) and shows that drizzle, then stops. The item needs
	/// children named "I" and "W", and every child needs an IngredientDetails.
	/// </summary>
	private void ReorderSyrypOnStack(Transform item)
	{
		// A storage stack is recognised by its parent's name, since the item passed in is the
		// storage's child 0.
		if(item.name.Contains("Slab") || item.parent.name.Contains("Storage"))
		{
			if(item.Find("I").gameObject.activeSelf)
			{
				for(int i=0;i<item.childCount;i++)
				{
					int ID = item.GetChild(i).GetComponent<IngredientDetails>().ID;
					if(item.GetChild(i).gameObject.activeSelf && item.GetChild(i).childCount > 0)
					{
						if(item.Find("W").gameObject.activeSelf)
						{
							item.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = true;
						}
						else
						{
							item.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = false;
						}
						item.GetChild(i).GetChild(0).gameObject.SetActive(true);
						break;
					}
				}
			}
		}
		else
		{
			if(item.Find("I").gameObject.activeSelf)
			{
				for(int i=0;i<item.childCount;i++)
				{
					int ID = item.GetChild(i).GetComponent<IngredientDetails>().ID;
					if(item.GetChild(i).gameObject.activeSelf  && item.GetChild(i).childCount > 0)
					{
						// On plates the syrup layer is always drawn along with its drizzle.
						item.GetChild(i).gameObject.GetComponent<SpriteRenderer>().enabled = true;
						item.GetChild(i).GetChild(0).gameObject.SetActive(true);
						break;
					}
				}
			}
		}
	}
}
