using System.Collections;
using UnityEngine;

/// <summary>
/// The player's touch in tapas street: press, drag, release and the slide-back finish, on the
/// pattern of the fish and chips kitchen. The tapas (calamari, patatas bravas, chorizo, padron
/// peppers) are fried in their pans, kept in the food warmer and put on plates with the sides
/// (marinated olives, lemon slice, chilli aioli); croquettes come from the croquette fryer and take
/// the bechamel sauce; frescas from their four taps and the tres leches cake from its tray.
/// Deliveries are settled by CheckProduct.
/// </summary>
public partial class TapasKitchenManager : MonoBehaviour
{
	/*
	 *	Function for Mouse down
	 */
	public void OnMouseDownCustom ()
	{
		playPlatePutDownSound = false;
		shouldPlaySFX = false;
		if (resultScreen.activeSelf)
			return;

		isObjScaled = false;

		/*
		 *	Item selection is done on OnMouseDown; OnMouseDrag and OnMouseUp move and drop what is selected here.
		 */
		Global.isTapped = true;
		// The physics raycast from the camera picks the tapped collider, so every tappable station
		// needs a 3D collider with the name tested below.
		Ray mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit rhit;
		if (Physics.Raycast (mouseRay, out rhit))
		{
			// The refill button of the tres leches tray. The refill popup opens only if both the
			// press and the release land on it.
			if (rhit.collider.gameObject == refillSpecialItem)
			{
				isRefillButtonPressed = true;
			}

			// The background overlay blocks all kitchen input while it is shown.
			if (rhit.collider.gameObject.name.Equals ("BG Overlay"))
			{
				return;
			}

			/*
			 *	Disables refill popup if clicked elsewhere
			 */
			if (!rhit.collider.gameObject.name.Equals ("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
			{
				InGameState.instance.DisableRefillPopupNotPurchased ();
			}

			/*
			 *	If can't go to Customer and Appliance /when customer is going at the time
			 */
			if (!GameManager.canGoInside && !rhit.collider.gameObject.name.Equals ("Coin_Gold"))
				return;

			if (selectedObject == null)
			{
				// Each tap on a tapa's stock puts one raw tapa into a pan of its block: calamari
				// 0-2, patatas bravas 3-5, chorizo 6-8, padron peppers 9-11.
				if (rhit.collider.gameObject.name.Contains ("CalamariChunk_"))
				{
					PutTapaInPan (0, 0, "Calamari", fryingPanCalamariCombination, 0);
				}
				else if (rhit.collider.gameObject.name.Contains ("PatatasBravasChunk_"))
				{
					PutTapaInPan (3, 1, "PatatasBravas", fryingPanPatatasBravasCombination, 1);
				}
				else if (rhit.collider.gameObject.name.Contains ("ChorizoChunk_"))
				{
					PutTapaInPan (6, 7, "Chorizo", fryingPanChickenChorizoCombination, 4);
				}
				else if (rhit.collider.gameObject.name.Contains ("PadronPepperChunk_"))
				{
					PutTapaInPan (9, 10, "PadronPepper", fryingPanPadronPepperCombination, 5);
				}
				else if (rhit.collider.gameObject.name.Equals ("Coin_Gold"))
				{
					if (!OnBoarding.instance.onBoardingPlaying)
					{
						Transform target = rhit.collider.gameObject.transform.parent;
						GameObject coinObj = rhit.collider.gameObject;
						CoinValue coinValue = coinObj.GetComponent<CoinValue> ();
						GenerateCollectableCoins.instance.isMenuHUD = false;
						// The four coin spots C1 to C4 all spawn 10 fly-to-HUD coins. The amount
						// actually awarded comes from CoinValue.amount below.
						if (coinObj.transform.parent.transform.name.Equals ("C1"))
						{
							GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
						}
						else if (coinObj.transform.parent.transform.name.Equals ("C2"))
						{
							GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
						}
						else if (coinObj.transform.parent.transform.name.Equals ("C3"))
						{
							GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
						}
						else if (coinObj.transform.parent.transform.name.Equals ("C4"))
						{
							GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
						}

						// playing SFX
						SoundManager.instance.PlaySFX (SoundState.SFX_COIN_PICK);

						for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
						{
							// The coin is matched to its seat by the parent transform.
							if (CustomerSpawnHandler.instance.placeDetails [i].PlaceTransform == target)
							{
								GameManager.coinsCollected += coinValue.amount;
								PlayerExperience.PX += coinValue.XP;
								Global.totalXPEarned += coinValue.XP;
								// Coins picked up in seat order 0, 1, 2, 3 raise coinIndex one step
								// at a time, and any other order resets it to -1.
								if (coinValue.placeID == coinIndex + 1)
								{
									coinIndex = coinValue.placeID;
								}
								else
								{
									coinIndex = -1;
								}
								if (coinIndex == 3)
								{
									Global.isCollectMoneyOf4PeopleFromLeftToRight = true;
									MissionSystemManager.instance.CheckMissions ();
								}
								//Calculate XP
								PlayerExperience.CalculatePlayerExperience ();
								// This frees the seat for the next customer and marks the coin as
								// collected so that customer's record is closed.
								CustomerSpawnHandler.instance.placeDetails [i].IsBusy = false;
								CustomerSpawnHandler.instance.placeDetails [i].PlaceTransform = target;
								CustomerHandler.instance.customerDetails [CustomerSpawnHandler.instance.placeDetails [i].CustomerID].IsCoinCollected = true;
								coinValue.amount = 0;
								coinValue.placeID = -1;
								coinObj.SetActive (false);
								if (coinObj.transform.GetChild (0).gameObject.activeSelf)
								{
									coinObj.transform.GetChild (0).gameObject.SetActive (false);
								}

								// To reset customer index in placeDetails
								CustomerSpawnHandler.instance.placeDetails [i].CustomerID = -1;
								break;
							}
						}
					}
				}
			}

			switch (inputType)
			{
			case InputType.SelectAndPut:
				// The croquettes on the croquette fryer's plates. A held bechamel sauce goes on one;
				// otherwise a fried croquette is picked up.
				if (rhit.collider.gameObject.name.Contains ("Croquette_"))
				{
					if (selectedObject != null && !selectedObject.name.Contains ("Item"))
					{
						PutSelectedToTarget (rhit.collider.transform);
					}
					else if (rhit.collider.GetComponent<ProductManager> ().productID != -1)
					{
						rhit.collider.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
						SelectItemFromSlab (rhit.collider.transform);
					}
				}
				// Names containing "Plate" are slab plates. "PlateChunk" is the stack that hands out
				// new plates, and it is handled separately.
				else if (rhit.collider.gameObject.name.Contains ("Plate") && !rhit.collider.gameObject.name.Contains ("PlateChunk"))
				{
					if (selectedObject != null && !selectedObject.name.Contains ("Item"))
					{
						PutSelectedToTarget (rhit.collider.transform);
					}
					else
					{
						// A slab plate can be picked up only if it holds something, either a
						// recorded sprite name or a visible sprite.
						if (!string.IsNullOrEmpty (rhit.collider.transform.GetChild (0).GetComponent<ProductManager> ().spriteName) || rhit.collider.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite != null)
						{
							rhit.collider.transform.GetComponent<SpriteRenderer> ().enabled = false;
							SelectItemFromSlab (rhit.collider.transform.GetChild (0));
						}
					}
				}
				else if (rhit.collider.gameObject.name.Equals ("PlateChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [3].upgradeLevel))
				{
					ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [4];
					int slabCapacity = applianceUpgrade.capacity [applianceUpgrade.upgradeLevel];
					// A new plate goes to the first active, empty and unlocked slab.
					for (int i = 0; i < slabCapacity; i++)
					{
						if (slab [i].gameObject.activeSelf)
						{
							Transform t = slab [i].transform;
							bool isEmpty = t.GetComponent<PlateDetails> ().isEmpty;
							bool isUnlocked = t.GetComponent<PlateDetails> ().isUnlocked;
							if (isEmpty && isUnlocked)
							{
								t.GetComponent<PlateDetails> ().isEmpty = false;
								t.Find ("Item").gameObject.SetActive (true);
								t.Find ("Item").GetComponent<SpriteRenderer> ().enabled = true;
								t.Find ("Item").GetComponent<SpriteRenderer> ().sprite = rhit.collider.gameObject.GetComponent<SpriteRenderer> ().sprite;
								t.Find ("Item").GetComponent<ProductManager> ().canPutIngredients = true;
								SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
								break;
							}
						}
					}
				}
				else if (rhit.collider.gameObject.name.Contains ("MarinatedOlive_") || rhit.collider.gameObject.name.Contains ("LemonSlice_")
					|| rhit.collider.gameObject.name.Contains ("ChilliAioli_") || rhit.collider.gameObject.name.Contains ("BechamelSauce_"))
				{
					// The sides and the bechamel sauce are picked up as a copy; the bowl stays on the
					// counter.
					if (selectedObject == null)
					{
						mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
						moved = false;
						selectedObject = Instantiate (rhit.collider.gameObject, rhit.collider.transform.position, Quaternion.identity);
						scaleX = selectedObject.transform.localScale.x;
						scaleY = selectedObject.transform.localScale.y;
						selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
						SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
					}
				}
				else if (IsTapa (rhit.collider.gameObject))
				{
					// To select a fried (or burnt) tapa, from its pan or the food warmer
					if (selectedObject == null)
					{
						mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
						moved = false;
						// The tapa is moved itself rather than copied. itemPos keeps the spot it
						// came from so it can be sent back.
						itemPos = rhit.collider.transform.position;
						selectedObject = rhit.collider.gameObject;
						scaleX = rhit.collider.transform.localScale.x;
						scaleY = rhit.collider.transform.localScale.y;
						selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
						// isIngredientInHand tells the pan the tapa was lifted.
						if (rhit.collider.transform.parent.GetComponent<FryingPanDetails> ())
						{
							rhit.collider.transform.parent.GetComponent<FryingPanDetails> ().isIngredientInHand = true;
						}
						SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
					}
				}
				else if (rhit.collider.gameObject.name.Contains ("DustBin"))
				{
					if (!OnBoarding.instance.onBoardingPlaying)
					{
						HandleDustBin ();
					}
				}
				else if (rhit.collider.gameObject.name.Equals ("Main Beverage"))
				{
					// A filled fresca: its glass carries the fresca's product ID (643 to 646).
					if (selectedObject == null)
					{
						Transform t = rhit.collider.transform;
						mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
						moved = false;
						// The glass is copied for dragging. The original stays hidden as
						// itemSelected until it is delivered or returned.
						selectedObject = Instantiate (t.gameObject, t.position, Quaternion.identity);
						scaleX = selectedObject.transform.localScale.x;
						scaleY = selectedObject.transform.localScale.y;
						selectedObject.name = "Main Beverage";
						selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
						itemSelected = t.gameObject;
						itemSelected.transform.position = t.position;
						itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
						if (t.transform.parent != null)
						{
							// The tap's shadow is hidden while the glass is held, and put back by
							// EnableItem or OnMouseUpCustom1.
							if (t.transform.parent.Find ("Shadow") != null)
							{
								t.transform.parent.Find ("Shadow").gameObject.SetActive (false);
							}
						}
						isItemSelected = true;
						canMatchWithCustomers = true;
						SoundManager.instance.PlaySFX (SoundState.SFX_MAIN_BEVERAGE_SELECT);
					}
				}
				else if (rhit.collider.gameObject.name.Contains ("Customer"))
				{
					// Tapping a customer while holding a product delivers it at once. If nothing
					// matches, the source item and the copy are restored.
					if (isItemSelected)
					{
						Transform t = rhit.collider.transform;
						if (canMatchWithCustomers)
						{
							CheckProduct (t, itemSelected.transform);
						}
						canMatchWithCustomers = false;
						if (!matched)
						{
							EnableItem ();
							if (selectedObject != null)
							{
								selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
								Destroy (selectedObject);
								scaleX = 0;
								scaleY = 0;
								doScale = true;
								selectedObject = null;
							}
						}
						else
						{
							DeliveredItemPlaced ();
						}
						matched = false;
					}
				}
				else if (rhit.collider.gameObject == croquetteFyerManager.raw [0].gameObject)
				{
					// The croquette fryer: PotatoWedgesManager starts it when the flag is up.
					startcroquetteFyer = true;
					croquetteFyerManager.StartNow ();
					SoundManager.instance.PlaySFX (SoundState.SFX_FRYER_ON);
				}
				else if (rhit.collider == tresLechesCakeTray)
				{
					// The tres leches tray: its pieces are the children of SpecialItem2.
					if (!OnBoarding.instance.onBoardingPlaying)
					{
						if (selectedObject == null && Global.TapasTresLechesCakeCount != 0)
						{
							// The next piece is taken from the end of the tray, at childCount minus
							// the pieces left. With 6 children and 4 left, this is child 2.
							int childIndex = rhit.collider.transform.childCount - Global.TapasTresLechesCakeCount;
							if (childIndex < 0)
							{
								childIndex = 0;
							}
							Transform t = rhit.collider.transform.GetChild (childIndex);
							mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
							moved = false;
							selectedObject = Instantiate (t.gameObject, t.position, Quaternion.identity);
							scaleX = selectedObject.transform.localScale.x;
							scaleY = selectedObject.transform.localScale.y;
							selectedObject.name = "SpecialItem2";
							SpecialItem2.instance.selectedPeace = t;
							selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
							SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
							// Product ID 647 marks a tres leches cake, the special item
							// CheckProduct pays for only when it was ordered.
							selectedObject.GetComponent<ProductDetails> ().ID = (int)TapasTypes.ATresLeches;
							itemSelected = t.gameObject;
							itemSelected.transform.position = t.position;
							itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
							// The shadow under the picked piece is hidden and the next piece's
							// shadow is shown, unless this was the last slot.
							SpecialItem2.instance.shadowObj [childIndex].gameObject.SetActive (false);
							if (childIndex < SpecialItem2.instance.shadowObj.Length - 1)
							{
								SpecialItem2.instance.shadowObj [childIndex + 1].gameObject.SetActive (true);
							}
							isItemSelected = true;
							canMatchWithCustomers = true;
						}
					}
				}
				else
				{
					if (selectedObject != null)
					{
						// A tapa is kept in hand when something unknown is tapped. Anything else
						// held is dropped and its source shown again.
						if (!IsTapa (selectedObject))
						{
							EnableItem ();
							canMatchWithCustomers = false;
							selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
							Destroy (selectedObject);
							scaleX = 0;
							scaleY = 0;
							doScale = true;
							selectedObject = null;
						}
					}
				}
				break;
			}
		}

		if (selectedObject != null)
		{
			// The tres leches piece takes its delivery sprite from the upgrade level when picked
			// up, so the dragged copy looks like what will be served.
			if (selectedObject.name.Equals ("SpecialItem2"))
			{
				selectedObject.GetComponent<SpriteRenderer> ().sprite = tresLechesCakeDeliverySprite [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [4].upgradeLevel];
			}
		}

		// The flag is put back to true so the next gesture starts from the no-delivery state.
		wrongDelivery = true;
		if (selectedObject != null)
		{
			// destinationPos is where TraverseBack will return the object if it is dropped
			// somewhere invalid.
			destinationPos = selectedObject.transform.position;
			if (selectedObject.GetComponent<SpriteRenderer> ())
			{
				selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = 14;
			}
		}
	}

	/// <summary>
	/// Puts one raw tapa into the first active, empty and unlocked pan of its block: the pans from
	/// first, as many as the capacity of the appliance that fries it. Its sprite is the raw one of
	/// the tapa's ingredient level.
	/// </summary>
	void PutTapaInPan (int first, int appliance, string tapa, FryingPanIngredientsCombinations[] sprites, int ingredient)
	{
		ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [appliance];
		int capacity = applianceUpgrade.capacity [applianceUpgrade.upgradeLevel];
		for (int j = first; j < first + capacity; j++)
		{
			if (fryingPan [j].gameObject.activeSelf)
			{
				FryingPanDetails panDetails = fryingPan [j].GetComponent<FryingPanDetails> ();
				if (panDetails.IsEmpty && panDetails.IsUnlocked)
				{
					// Clearing wrongDelivery keeps the fallback sounds from playing over the pickup
					// sound.
					wrongDelivery = false;
					SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
					panDetails.enabled = true;
					fryingPan [j].GetChild (0).gameObject.SetActive (true);
					fryingPan [j].GetChild (0).gameObject.name = tapa + "Cooking";
					fryingPan [j].GetChild (0).GetComponent<SpriteRenderer> ().sprite = sprites [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredient].upgradeLevel].sprite [0];
					panDetails.startNow ();
					break;
				}
			}
		}
	}

	/// <summary>
	/// A fried or burnt tapa, in its pan or in the food warmer.
	/// </summary>
	static bool IsTapa (GameObject obj)
	{
		return obj.name.EndsWith ("Cooked") || obj.name.EndsWith ("_Burnt");
	}

	/*
	 * Function for Mouse Drag
	 */
	public void OnMouseDragCustom ()
	{
		if (resultScreen.activeSelf || !GameManager.canGoInside)
			return;
		switch (inputType)
		{
		case InputType.SelectAndPut:
			if (selectedObject != null)
			{
				mousePositionMoved1 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
				// offsetY raises the object above the finger so it stays in view.
				mousePositionMoved = new Vector3 (Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
				// The object follows the pointer only after the pointer has left the press point.
				if (mousePositionMoved1 != mousePositionPressed)
				{
					moved = true;
					shouldPlaySFX = true;
					Vector3 pos = Camera.main.ScreenToWorldPoint (mousePositionMoved);
					selectedObject.transform.position = new Vector3 (pos.x, pos.y, pos.z);
					if (selectedObject.GetComponent<SpriteRenderer> ())
					{
						// A held plate or product is drawn above the ingredients.
						selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = isItemSelected ? 18 : 14;
					}
				}

				// Reset the original scale of customer
				ResetCustomerOrderScale ();

				// The dustbin shows its open lid only while a forward ray from the dragged object
				// hits its collider.
				RaycastHit hit1;
				if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit1))
				{
					if (hit1.collider.name.Equals ("DustBin"))
					{
						dustbin.transform.Find ("open").gameObject.SetActive (true);
						dustbin.transform.Find ("close").gameObject.SetActive (false);
					}
					else
					{
						dustbin.transform.Find ("open").gameObject.SetActive (false);
						dustbin.transform.Find ("close").gameObject.SetActive (true);
					}
				}

				// An ingredient over a plate that does not hold it yet enlarges that plate by 0.05
				// above its resting scale to show it will accept the drop.
				if (selectedObject.GetComponent<IngredientDetails> ())
				{
					RaycastHit hit;
					if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit))
					{
						if (hit.collider.gameObject.name.Contains ("Plate") && !hit.collider.gameObject.name.Contains ("PlateChunk") && hit.collider.GetComponent<PlateDetails> ())
						{
							ResetPlateScale ();
							if (!hit.collider.transform.GetChild (0).GetComponent<ProductManager> ().ingredientIDs.Contains (selectedObject.GetComponent<IngredientDetails> ().ID))
							{
								hit.collider.gameObject.transform.localScale = new Vector3 (platesOrignalScale + 0.05f, platesOrignalScale + 0.05f, hit.collider.gameObject.transform.localScale.z);
							}
							scaledPlatformPlate = hit.collider.gameObject.transform;
						}
						else
						{
							ResetPlateScale ();
						}
					}
				}

				/*
				 *	For scaling customer
				 */
				RaycastHit hit3;
				if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit3))
				{
					if (hit3.collider.gameObject.name.Contains ("Customer"))
					{
						// Every customer is put back to its original scale before one is enlarged,
						// so at most one customer is highlighted at a time.
						ResetCustomerOrderScale ();
						for (int i = 0; i < scaleCustomers.Length; i++)
						{
							scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX, scaleCustomers [i].originalScaleY, 1f);
						}
						scaledObj = CheckProductDelivery (hit3.collider.gameObject.transform, selectedObject.transform);
						if (scaledObj != null && scaledObj.isScaleCustomer)
						{
							for (int i = 0; i < scaleCustomers.Length; i++)
							{
								if (scaleCustomers [i].customerobj == hit3.collider.transform)
								{
									scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX + 0.035f, scaleCustomers [i].originalScaleY + 0.035f, 1);
									customerScaledObj = scaleCustomers [i].customerobj;
								}
							}
						}
					}
					else if (scaledObj != null)
					{
						if (scaledObj.objTransform != null)
						{
							scaledObj.objTransform.transform.localScale = new Vector3 (scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
							ResetCustomerOrderScale ();
							if (customerScaledObj != null)
							{
								for (int i = 0; i < scaleCustomers.Length; i++)
								{
									scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX, scaleCustomers [i].originalScaleY, 1);
									customerScaledObj = null;
								}
							}
							scaledObj = null;
						}
					}
				}
			}
			break;
		}
	}

	/*
	 * Function for mouse up
	 */
	public void OnMouseUpCustom ()
	{
		dustbin.transform.Find ("open").gameObject.SetActive (false);
		dustbin.transform.Find ("close").gameObject.SetActive (true);
		Global.isTapped = false;
		switch (inputType)
		{
		case InputType.SelectAndPut:
			// moved is set only by a drag that left the press point, so a tap with no movement
			// goes to the else branch and never drops anything.
			if (moved)
			{
				// The ray starts at z of -5 and reaches 5 units forward, under the dragged object.
				Vector3 origin = new Vector3 (selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
				if (Physics.Raycast (origin, Vector3.forward, out hit1, 5.0f))
				{
					if (!hit1.collider.gameObject.name.Equals ("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
					{
						InGameState.instance.DisableRefillPopupNotPurchased ();
					}
					OpenRefillPopup (hit1.collider.gameObject);

					if (hit1.collider.gameObject.name.Contains ("Croquette_"))
					{
						// The bechamel sauce on a croquette.
						ProductManager pm = hit1.collider.GetComponent<ProductManager> ();
						if (selectedObject != null && pm.productID == (int)TapasTypes.Croquette && selectedObject.name.Contains ("BechamelSauce_"))
						{
							PutSelectedToTarget (hit1.collider.transform);
							if (selectedObject != null)
							{
								shouldMove = true;
							}
						}
						else if (selectedObject != null)
						{
							shouldMove = true;
						}
					}
					else if (hit1.collider.gameObject.name.Contains ("Plate") && !hit1.collider.gameObject.name.Contains ("PlateChunk"))
					{
						if (selectedObject != null)
						{
							ProductManager pm = hit1.collider.gameObject.transform.GetChild (0).GetComponent<ProductManager> ();
							if (!isItemSelected && !selectedObject.name.EndsWith ("_Burnt"))
							{
								if (selectedObject.GetComponent<IngredientDetails> () != null
									&& !pm.ingredientIDs.Contains (selectedObject.GetComponent<IngredientDetails> ().ID)
									&& pm.canPutIngredients == true)
								{
									PutSelectedToTarget (hit1.collider.transform);
									if (selectedObject != null)
									{
										shouldMove = true;
									}
								}
								else
								{
									shouldMove = true;
								}
							}
							else
							{
								shouldMove = true;
							}
						}
					}
					else if (hit1.collider.gameObject.name.Contains ("Customer"))
					{
						Transform t = hit1.collider.transform;
						MoveCustomer mc = t.GetComponent<MoveCustomer> ();
						if (!mc.isComing && !mc.isGoing && canMatchWithCustomers)
						{
							if (selectedObject.GetComponent<ProductManager> () != null || selectedObject.GetComponent<ProductDetails> () != null)
							{
								CheckProduct (t, itemSelected.transform);
							}
						}
						canMatchWithCustomers = false;
						if (!matched)
						{
							if (selectedObject != null)
							{
								checkWithPlate = false;
								resetSelected ();
							}
						}
						else
						{
							DeliveredItemPlaced ();
							ResetCustomerOrderScale ();
						}
						matched = false;
					}
					else if (hit1.collider.gameObject.name.Contains ("Storage"))
					{
						// The food warmer keeps a fried tapa; a burnt one goes back.
						if (selectedObject != null && selectedObject.name.EndsWith ("Cooked") && selectedObject.transform.parent != hit1.collider.transform)
						{
							PutTapaInStorage (hit1.collider.transform);
						}
						else if (selectedObject != null)
						{
							shouldMove = true;
						}
					}
					else if (hit1.collider.gameObject.name.Contains ("DustBin"))
					{
						HandleDustBin ();
					}
					else if (selectedObject != null)
					{
						checkWithPlate = false;
						resetSelected ();
					}
				}
				else if (selectedObject != null)
				{
					checkWithPlate = false;
					resetSelected ();
				}
			}
			else
			{
				EnableItem ();
				Ray ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit2;
				if (Physics.Raycast (ray2, out hit2))
				{
					if (!hit2.collider.gameObject.name.Equals ("Refill_Popup") && InGameState.instance.refillPopup.activeSelf)
					{
						InGameState.instance.DisableRefillPopupNotPurchased ();
					}
					OpenRefillPopup (hit2.collider.gameObject);
				}

				if (selectedObject != null)
				{
					checkWithPlate = false;
					resetSelected ();
				}
			}
			break;
		}
		moved = false;
		matched = false;
		isRefillButtonPressed = false;

		// When no tres leches cake is left, the refill button is shown and the first tray shadow is
		// hidden. This runs after every release, whatever was dragged.
		if (Global.IsTapasTresLechesCakeUnlock != 0 && Global.TapasTresLechesCakeCount <= 0)
		{
			if (!refillSpecialItem.activeSelf)
			{
				refillSpecialItem.SetActive (true);
				InGameState.instance.ComputeSize ();
			}
			SpecialItem2.instance.shadowObj [0].SetActive (false);
		}

		ResetPlateScale ();

		// This achievement check runs on every release, because a drag release is the only regular
		// point where this controller checks play time.
		GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.playFor1HourStraight);

		// TraverseBack slides the object back and then calls OnMouseUpCustom1. Starting it here,
		// instead of restoring at once, is what gives the return animation.
		if (shouldMove)
		{
			shouldMove = false;
			StartCoroutine (TraverseBack ());
		}
	}

	/// <summary>
	/// This is the second half of a release, reached after TraverseBack: the held item has slid
	/// back to where it was taken. The source is shown again and the copy thrown away, or the tapa
	/// put back in its pan or the food warmer.
	/// </summary>
	public void OnMouseUpCustom1 ()
	{
		// doScale stays cleared while the held object is put back; the steps that drop it set it
		// again.
		doScale = false;

		if (selectedObject != null)
		{
			/*
			 *	Reset the plate scale
			 */
			ResetPlateScale ();

			/*
			 * To reset the scale of normal objects
			 */
			if (scaledObj != null)
			{
				if (scaledObj.objTransform != null)
				{
					scaledObj.objTransform.transform.localScale = new Vector3 (scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
					scaledObj = null;
				}
			}

			// The held object is sorted before it is returned, so the sound choice below knows
			// whether a plate, a glass or an ingredient came back.
			bool isPlate = selectedObject.GetComponent<ProductManager> ();
			bool isGlass = selectedObject.name.Equals ("Main Beverage");
			bool isIngredient = selectedObject.GetComponent<IngredientDetails> ();

			EnableItem ();
			canMatchWithCustomers = false;
			resetSelected1 ();

			moved = false;
			matched = false;

			// Fallback sounds play only when nothing counted as a delivery, because a delivery
			// clears wrongDelivery.
			if (wrongDelivery)
			{
				if (isPlate && playPlatePutDownSound)
				{
					SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
				}
				if (isGlass)
				{
					SoundManager.instance.PlaySFX (SoundState.SFX_GLASS_RETURN);
				}
				if (isIngredient && shouldPlaySFX)
				{
					SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
				}
			}
			// These flags apply to a single gesture and are cleared so the next press starts
			// fresh.
			shouldPlaySFX = false;
			wrongDelivery = true;
			playPlatePutDownSound = false;
		}
	}

	/// <summary>
	/// Opens the tres leches refill popup when the press and the release were both on the refill
	/// button.
	/// </summary>
	void OpenRefillPopup (GameObject released)
	{
		if (isRefillButtonPressed && released == refillSpecialItem)
		{
			InGameState.instance.refillPopup.SetActive (true);
			InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
			InGameState.instance.refillButton.SetActive (true);
			InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostTresLechesCake [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [4].upgradeLevel].ToString ();
			refillSpecialItem.SetActive (false);
			SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		}
	}

	/*
	 * Function to enable the item
	 */
	public void EnableItem ()
	{
		// Puts the hidden source item back: plate, croquette, glass shadow or cake shadow. It then
		// clears the selection.
		if (itemSelected != null)
		{
			if (itemSelected.GetComponent<ProductManager> ())
			{
				itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			}
			if (itemSelected.name.Equals ("Main Beverage"))
			{
				if (itemSelected.transform.parent != null)
				{
					if (itemSelected.transform.parent.Find ("Shadow") != null)
					{
						itemSelected.transform.parent.Find ("Shadow").gameObject.SetActive (true);
					}
				}
			}
			if (SpecialItem2.instance.selectedPeace == itemSelected.transform)
			{
				// The cake shadow index is total pieces minus pieces left, clamped at 0.
				int childIndex = tresLechesCakeTray.transform.childCount - Global.TapasTresLechesCakeCount;
				if (childIndex < 0)
				{
					childIndex = 0;
				}
				SpecialItem2.instance.shadowObj [childIndex].gameObject.SetActive (true);
				if (childIndex < SpecialItem2.instance.shadowObj.Length - 1)
				{
					SpecialItem2.instance.shadowObj [childIndex + 1].gameObject.SetActive (false);
				}
				SpecialItem2.instance.selectedPeace = null;
				SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
			}

			itemSelected.SetActive (true);
			itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
			itemSelected = null;
		}
		isItemSelected = false;
	}

	/// <summary>
	/// After a delivery CheckProduct has put back what stays (the glass, the croquette plate, the
	/// cake tray): the slab under a delivered plate shows again and the selection is cleared.
	/// </summary>
	void DeliveredItemPlaced ()
	{
		if (itemSelected != null && itemSelected.transform.name.Equals ("Item"))
		{
			itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
		}
		itemSelected = null;
		isItemSelected = false;
	}

	/*
	 *	Select Item From Slab Functionality
	 */
	void SelectItemFromSlab (Transform itemSelected)
	{
		// To handle select over select
		if (selectedObject == null)
		{
			// The plate (or croquette) is copied for dragging and the original is hidden. The
			// saved scale is the original's, so the copy gets the slab scale back when it is
			// restored.
			mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
			moved = false;
			selectedObject = Instantiate (itemSelected.gameObject);
			selectedObject.transform.position = itemSelected.position;
			scaleX = itemSelected.localScale.x;
			scaleY = itemSelected.localScale.y;
			this.itemSelected = itemSelected.gameObject;
			this.itemSelected.transform.position = itemSelected.position;
			this.itemSelected.SetActive (false);
			isItemSelected = true;
			canMatchWithCustomers = true;
			if (selectedObject.GetComponent<SpriteRenderer> ().sprite != null)
			{
				// The put-down sound on release is allowed only for plates that had a sprite when
				// picked up.
				playPlatePutDownSound = true;
				SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PICK_UP);
				// A held plate is drawn at sorting order 18, with its active sides at 19 so they
				// stay on top of it.
				selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = 18;
				for (int i = 0; i < selectedObject.transform.childCount; i++)
				{
					if (selectedObject.transform.GetChild (i).gameObject.activeSelf && selectedObject.transform.GetChild (i).GetComponent<SpriteRenderer> ())
					{
						selectedObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = 19;
					}
				}
			}
		}
	}

	/*
	 * Function To Put Item into Target
	 */
	void PutSelectedToTarget (Transform t)
	{
		// The dish: the slab's "Item", or the croquette itself.
		ProductManager pm = t.GetComponent<ProductManager> () ? t.GetComponent<ProductManager> () : t.GetChild (0).GetComponent<ProductManager> ();
		ProductManager.added = false;

		// The ingredient is added to the plate's product state first, before the held item is
		// used up.
		if (selectedObject.GetComponent<IngredientDetails> ())
		{
			pm.SetPlateItemsForTapas (selectedObject.GetComponent<IngredientDetails> ().ID);
		}

		if (ProductManager.added)
		{
			/* Play SFX */
			SoundManager.instance.PlaySFX (SoundState.SFX_POUR_SAUCE);
			if (IsTapa (selectedObject))
			{
				// The tapa leaves its pan or the food warmer, which is free again.
				FreeTapaSource ();
			}
			else
			{
				DestroySelected ();
			}
		}

		pm.matched = false;
		// Clearing the shared added flag and checkWithPlate stops resetSelected from treating a
		// later release as a plate drop.
		ProductManager.added = false;
		checkWithPlate = false;
	}

	/// <summary>
	/// The held fried tapa goes into a food warmer slot: the slot's child 0 takes its name,
	/// ingredient, price and look, and the slot takes no other until it is emptied.
	/// </summary>
	void PutTapaInStorage (Transform t)
	{
		GameObject ing = t.GetChild (0).gameObject;
		t.GetComponent<BoxCollider> ().enabled = false;
		ing.SetActive (true);
		ing.name = selectedObject.name;
		ing.GetComponent<IngredientDetails> ().ID = selectedObject.GetComponent<IngredientDetails> ().ID;
		ing.GetComponent<IngredientDetails> ().price = IngredientPrice (ing.GetComponent<IngredientDetails> ().ID);
		ing.GetComponent<SpriteRenderer> ().sprite = selectedObject.GetComponent<SpriteRenderer> ().sprite;
		SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
		FreeTapaSource ();
	}

	/// <summary>
	/// The held tapa was used (put on a plate or in the food warmer, or thrown away): its pan is
	/// empty again, or its food warmer slot.
	/// </summary>
	void FreeTapaSource ()
	{
		Transform source = selectedObject.transform.parent;
		selectedObject.transform.position = itemPos;
		selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
		if (source.GetComponent<FryingPanDetails> ())
		{
			source.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
		}
		else
		{
			source.GetComponent<BoxCollider> ().enabled = true;
			selectedObject.name = "Cooked Ingredients";
			selectedObject.GetComponent<IngredientDetails> ().ID = -1;
			selectedObject.GetComponent<IngredientDetails> ().price = 0;
			selectedObject.SetActive (false);
		}
		selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
		scaleX = 0;
		scaleY = 0;
		doScale = true;
		selectedObject = null;
	}

	/// <summary>
	/// Price of the city's ingredient with this id at its upgrade level.
	/// </summary>
	static int IngredientPrice (int ingredientID)
	{
		int price = 0;
		foreach (IngredientUpgrade ingredientUpgrades in UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade)
		{
			if (ingredientUpgrades.ingredientID == ingredientID)
			{
				price = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
			}
		}
		return price;
	}

	/*
	 * Function to do all resetting code...
	 */
	void resetSelected ()
	{
		// A tapa never gets destroyed on release. It is always marked to slide back through
		// TraverseBack.
		if (IsTapa (selectedObject))
		{
			shouldMove = true;
		}
		else
		{
			// Other items are destroyed only if a plate just accepted them. Otherwise they slide
			// back.
			if (ProductManager.added && checkWithPlate)
			{
				ProductManager.added = false;
				checkWithPlate = false;
				DestroySelected ();
			}
			else
			{
				shouldMove = true;
			}
			ResetPlateScale ();
		}
	}

	void resetSelected1 ()
	{
		// A tapa dropped in the wrong place goes back to its pan, where it keeps frying, or to the
		// food warmer.
		if (IsTapa (selectedObject))
		{
			if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ())
			{
				selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInWrongPlace ();
			}
			SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
			selectedObject.transform.position = itemPos;
			selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
			scaleX = 0;
			scaleY = 0;
			selectedObject = null;
			doScale = true;
		}
		else
		{
			DestroySelected ();
		}
	}

	/// <summary>
	/// The plate enlarged under a dragged ingredient goes back to its resting scale.
	/// </summary>
	void ResetPlateScale ()
	{
		if (scaledPlatformPlate != null)
		{
			scaledPlatformPlate.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
			scaledPlatformPlate = null;
		}
	}

	/*
	 * Function to Destroy the selected Gameobject
	 */
	public void DestroySelected ()
	{
		KitchenShared.DestroySelected (ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
	}

	/// <summary>
	/// This gives the hover feedback for a drag over a customer. It enlarges the matching order
	/// bubble and reports which transform to shrink back later.
	/// </summary>
	ScaledDeliveryItems CheckProductDelivery (Transform customer, Transform item)
	{
		ScaledDeliveryItems scaledObject = new ScaledDeliveryItems ();

		// When the customer has no order bubbles, the returned object has a null objTransform and
		// isScaleCustomer is false, so callers leave the customer unscaled.
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
			{
				if (customer.GetChild (i).gameObject.activeSelf)
				{
					int itemID = customer.GetChild (i).GetComponent<ProductDetails> ().ID;
					// deliveryItemOrignalScale is ordered: 0 plates and croquettes, 1 frescas, 2
					// tres leches cake.
					int scaleIndex = -1;
					if (item.GetComponent<ProductManager> ())
					{
						if (item.GetComponent<ProductManager> ().productID == itemID)
						{
							scaleIndex = 0;
						}
					}
					else if (item.GetComponent<ProductDetails> () && item.GetComponent<ProductDetails> ().ID == itemID)
					{
						switch (itemID)
						{
						// Frescas
						case (int)TapasTypes.ACucFresca:
						case (int)TapasTypes.APFFresca:
						case (int)TapasTypes.ATamarindFresca:
						case (int)TapasTypes.AWateMelonFresca:
							scaleIndex = 1;
							break;

						// TresLeches
						case (int)TapasTypes.ATresLeches:
							scaleIndex = 2;
							break;
						}
					}
					if (scaleIndex != -1)
					{
						// The hovered bubble is enlarged by scaleOnDrag each frame, capped at its
						// base scale plus maxScaledSizeOfDeliveryItem.
						float x = Mathf.Clamp (customer.GetChild (i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale [scaleIndex], deliveryItemOrignalScale [scaleIndex] + maxScaledSizeOfDeliveryItem);
						float y = Mathf.Clamp (customer.GetChild (i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale [scaleIndex], deliveryItemOrignalScale [scaleIndex] + maxScaledSizeOfDeliveryItem);
						customer.GetChild (i).transform.localScale = new Vector3 (x, y, customer.GetChild (i).transform.localScale.z);
						scaledObject.objTransform = customer.GetChild (i).transform;
						scaledObject.originalScale = deliveryItemOrignalScale [scaleIndex];
						scaledObject.isScaleCustomer = true;
					}
				}
			}
		}
		return scaledObject;
	}

	/*
	 *	 Function to handle dustbin and discard the selected item
	 */
	public void HandleDustBin ()
	{
		// Dumping clears wrongDelivery first so the fallback release sounds do not play over the
		// dump sound.
		if (selectedObject != null)
		{
			wrongDelivery = false;
			SoundManager.instance.PlaySFX (SoundState.SFX_DUST_BIN_DUMP);
			int coinsLost = 0;
			if (IsTapa (selectedObject))
			{
				// A tapa costs its ingredient price; its pan or food warmer slot is free again.
				coinsLost = IngredientPrice (selectedObject.GetComponent<IngredientDetails> ().ID);
				FreeTapaSource ();
			}
			else if (selectedObject.GetComponent<IngredientDetails> ())
			{
				// A side costs its ingredient price at its upgrade level.
				coinsLost = IngredientPrice (selectedObject.GetComponent<IngredientDetails> ().ID);
				DestroySelected ();
			}
			else if (selectedObject.name.Equals ("Main Beverage"))
			{
				coinsLost = selectedObject.GetComponent<ProductDetails> ().price;
				// A dumped glass frees its tap the same way a delivery does, so the tap can pour
				// again.
				itemSelected.transform.parent.parent.GetComponent<BeverageManager> ().ResetAfterRightDelivery (itemSelected.GetComponent<BeverageDispenser> ().ID);
				itemSelected.SetActive (true);
				itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
				itemSelected = null;
				isItemSelected = false;
				DestroySelected ();
				canMatchWithCustomers = false;
			}
			else if (selectedObject.name.Contains ("SpecialItem2"))
			{
				coinsLost = selectedObject.GetComponent<ProductDetails> ().price;
				itemSelected.SetActive (false);
				itemSelected.transform.parent.GetComponent<SpecialItem2> ().ResetAfterRightDelivery ();
				itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
				itemSelected = null;
				isItemSelected = false;
				DestroySelected ();
				canMatchWithCustomers = false;
			}
			else if (selectedObject.GetComponent<ProductManager> () && itemSelected != null)
			{
				// A plate or a croquette is emptied. Its dish costs what it would have sold for.
				coinsLost = itemSelected.GetComponent<ProductManager> ().productPrice;
				itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
				if (itemSelected.transform.name.Equals ("Item"))
				{
					for (int k = 0; k < itemSelected.transform.childCount; k++)
					{
						itemSelected.transform.GetChild (k).gameObject.SetActive (false);
					}
					itemSelected.transform.parent.GetComponent<PlateDetails> ().ResetPlate ();
					itemSelected.GetComponent<ProductManager> ().Reset ();
					itemSelected.GetComponent<SpriteRenderer> ().sprite = null;
				}
				else
				{
					// The croquette fryer's plate is free for the next batch.
					itemSelected.SetActive (false);
					itemSelected.transform.parent.parent.GetComponent<PotatoWedgesManager> ().ResetAfterRightDelivery ();
				}
				itemSelected = null;
				isItemSelected = false;
				DestroySelected ();
			}

			// Dumping with no coins collected sets the flag for the zero-coins discard
			// achievement. The amount is shown with a minus sign and stored in
			// GameManager.coinsLost.
			if (GameManager.coinsCollected <= 0)
			{
				Global.isDishDumpInDustbinWhileEarningZero = true;
				GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
			}
			Global.discardDishesIntoDustbinInALevel++;
			scoreDeduction.text = "-" + coinsLost;
			scoreDeductionAnimator.SetTrigger ("DeductTrigger");
			GameManager.coinsLost = coinsLost;
		}
		// The discard achievements are checked after every dustbin tap, even when nothing was
		// held.
		CustomAchievementsManager.instance.CheckAchievements (CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
		GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
	}

	IEnumerator TraverseBack ()
	{
		if (selectedObject != null)
		{
			// The object moves at Global.traverseBackSpeed units per second and stops within 0.05
			// of destinationPos. Only x and y are compared. A tap on the way may serve or drop it
			// (OnMouseDownCustom), which ends the slide.
			while (selectedObject != null && Vector2.Distance ((Vector2)selectedObject.transform.position, destinationPos) > 0.05f)
			{
				selectedObject.transform.position = Vector2.MoveTowards (selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
				yield return new WaitForEndOfFrame ();
			}
			// The release steps wait until the object has arrived, so sources are shown again only
			// after the slide ends.
			OnMouseUpCustom1 ();
		}
	}
}
