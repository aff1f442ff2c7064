using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class IcecreamKitchenManager : MonoBehaviour
{
	/// <summary>
	/// The coins a discard costs, shown over the bin.
	/// </summary>
	public Text scoreDeduction;
	public Animator scoreDeductionAnimator;

	private float maxScaledSizeOfDeliveryItem = 0.15f;
	private float scaleOnDrag = 1.15f;
	private float scaleOffset = 20f;
	private Vector2 destinationPos = Vector2.zero;
	private Vector3 mousePositionPressed, mousePositionMoved, mousePositionMoved1;
	private bool moved, canMatchWithCustomers, shouldMove;
	private int coinIndex = -1;
	private float coinPickStartTime;
	/// <summary>
	/// The candy floss cone taken from the candy floss maker, hidden while its copy is carried.
	/// </summary>
	private GameObject ingredientobject;
	private RaycastHit hit1;

	#region Input
	/// <summary>
	/// Handles one tap. Nothing is handled while the result screen shows. The hit collider's name
	/// tells what was tapped: a coin is collected; with nothing carried, the candy floss maker, a
	/// maker button and a smoothie dispenser start, and a cone, a cup, a topping, an ice cream, a
	/// smoothie or a cake pop is picked up (a copy of it is carried). During the level-1 tutorial
	/// only the step's own object answers, and the step moves on.
	/// </summary>
	public void OnMouseDownCustom()
	{
		if (resultScreen.activeSelf)
		{
			return;
		}

		if (!OnBoarding.instance.hourGlassObject.activeSelf && OnBoarding.instance.onBoardingPlaying)
		{
			// The hourglass sits above the tap, on the sprite plane.
			Vector3 scanPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			OnBoarding.instance.hourGlassObject.transform.position = new Vector3(scanPoint.x, scanPoint.y + 0.8f, 0);
		}

		Global.isTapped = true;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if (Physics.Raycast(ray, out hit))
		{
			string name = hit.collider.gameObject.name;
			// The overlay swallows the tap; while the player can't go inside, only coins answer.
			if (name.Equals("BG Overlay"))
			{
				return;
			}
			if (!GameManager.canGoInside && !name.Equals("Coin_Gold"))
			{
				return;
			}

			if (selectedObject == null)
			{
				if (name.Equals("Coin_Gold"))
				{
					CollectCoin(hit.collider.gameObject);
				}

				switch (inputType)
				{
					case InputType.SelectAndPut:
						if (name.Equals("CandyFlossMaker"))
						{
							// The player starts a batch unless the auto cooker runs the maker; in the tutorial,
							// at its step, which then waits for the cones.
							if (!Global.isAutoCookerEnabledForIceCream && (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker))
							{
								startCandyFlossMaker = true;
								CandyFlossMaker.instance.StartNow();
								if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker)
								{
									OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnTheCandyFlossIceCreamMaker);
									OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WaitForCandyFloss);
								}
							}
						}

						else if (name.StartsWith("Cone_"))
						{
							// A ready cone is tapped through its child; the cone itself is copied and hidden.
							if (!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnCandyFlossWafer)
							{
								Transform cone = hit.collider.transform.parent;
								mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
								moved = false;
								selectedObject = Instantiate(cone.gameObject, cone.position, Quaternion.identity);
								selectedObject.GetComponent<SpriteRenderer>().enabled = true;
								scaleX = selectedObject.transform.localScale.x;
								scaleY = selectedObject.transform.localScale.y;
								cone.GetComponent<SpriteRenderer>().enabled = false;
								hit.collider.GetComponent<BoxCollider>().enabled = false;
								ingredientobject = cone.gameObject;
								SoundManager.instance.PlaySFX(SoundState.SFX_PICK1);
								if (OnBoarding.instance.onBoardingPlaying)
								{
									OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnCandyFlossWafer);
									OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DropTheWaferConeOnTheSlot);
								}
							}
						}

						else if (name.Equals("CupStack"))
						{
							// A cup is taken from the stack, which stays as it is.
							if (!OnBoarding.instance.onBoardingPlaying)
							{
								mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
								moved = false;
								selectedObject = Instantiate(cupStack, cupStack.transform.position, Quaternion.identity);
								scaleX = selectedObject.transform.localScale.x;
								scaleY = selectedObject.transform.localScale.y;
								SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
							}
						}

						else if (name.StartsWith("IcecreamMakerButton_"))
						{
							TapIcecreamMakerButton(System.Array.IndexOf(icecreamMakerButton, hit.collider.gameObject));
						}

						else if (name.Equals("SourPatch_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel) ||
								 name.Equals("ToffeePopcorn_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel) ||
								 name.Equals("WaferCigar_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel) ||
								 name.Equals("ChocolateCandy_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel) ||
								 name.Equals("CrystalizedFlower_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[9].upgradeLevel))
						{
							// A topping is copied from its jar; in the tutorial only the sour patch, at its step.
							if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PickTheSourPatch && name.StartsWith("SourPatch_")))
							{
								mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
								moved = false;
								selectedObject = Instantiate(hit.collider.gameObject, hit.collider.transform.position, Quaternion.identity);
								selectedObject.GetComponent<SpriteRenderer>().enabled = true;
								scaleX = selectedObject.transform.localScale.x;
								scaleY = selectedObject.transform.localScale.y;
								SoundManager.instance.PlaySFX(SoundState.SFX_TOPPING_PICK);
								if (OnBoarding.instance.onBoardingPlaying)
								{
									OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PickTheSourPatch);
									OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DropTheSourPatchOnIceCream);
								}
							}
						}

						else if (name.StartsWith("IcecreamSlot_") || name.StartsWith("FridgeSlot_"))
						{
							// An ice cream is taken from its slot once something is on it, but not while its nozzle
							// pours. In the tutorial, only to serve it.
							Transform slot = hit.collider.transform;
							int makerSlot = System.Array.IndexOf(icecreamSlot, slot);
							if ((!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ServeIceCreamToCustomer) &&
								!slot.GetComponent<PlateDetails>().isEmpty && (makerSlot < 0 || !isIcecreamPouring[makerSlot]))
							{
								SelectItemFromSlab(slot.GetChild(0));
							}
						}

						else if (name.StartsWith("DrinkMachine"))
						{
							// A ready dispenser starts its smoothie; the others wait until its cup is served.
							DispenserDetails dispenser = hit.collider.GetComponent<DispenserDetails>();
							if (!OnBoarding.instance.onBoardingPlaying && dispenser.isready)
							{
								BeverageManager.instance.StartIcecreamSmoothiNow(dispenser.ID);
							}
						}

						else if (name.Equals("Main Beverage"))
						{
							// A filled smoothie cup: its copy is carried and the cup hidden meanwhile.
							if (!OnBoarding.instance.onBoardingPlaying)
							{
								Transform result = hit.collider.transform;
								mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
								moved = false;
								selectedObject = Instantiate(result.gameObject, result.position, Quaternion.identity);
								scaleX = selectedObject.transform.localScale.x;
								scaleY = selectedObject.transform.localScale.y;
								// Instantiate appends "(Clone)"; the delivery sprite below is chosen by this name.
								selectedObject.name = "Main Beverage";
								selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
								isItemSelected = true;
								itemSelected = result.gameObject;
								itemSelected.GetComponent<SpriteRenderer>().enabled = false;
								canMatchWithCustomers = true;
								SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_SELECT);
							}
						}

						else if (name.Equals("SpecialItem Parent"))
						{
							// A cake pop, while any are left: the pieces are taken from the front, so the ones left
							// are the last children.
							if (Global.CakePopCount != 0 && !OnBoarding.instance.onBoardingPlaying)
							{
								int index = hit.collider.transform.childCount - Global.CakePopCount;
								if (index < 0)
								{
									index = 0;
								}
								Transform t = hit.collider.transform.GetChild(index);
								mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
								moved = false;
								selectedObject = Instantiate(t.gameObject, t.position, Quaternion.identity);
								scaleX = selectedObject.transform.localScale.x;
								scaleY = selectedObject.transform.localScale.y;
								selectedObject.name = "SpecialItem2";
								selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionPressed);
								SpecialItem2.instance.selectedPeace = t;
								isItemSelected = true;
								itemSelected = t.gameObject;
								itemSelected.GetComponent<SpriteRenderer>().enabled = false;
								canMatchWithCustomers = true;
								SoundManager.instance.PlaySFX(SoundState.SFX_SELECT_APPETIZER);
							}
						}
						break;
				}
			}
		}

		if (selectedObject != null)
		{
			// A smoothie or a cake pop is carried with its delivery look.
			switch (selectedObject.name)
			{
				case "Main Beverage":
					switch (selectedObject.GetComponent<ProductDetails>().ID)
					{
						case 376:
							selectedObject.GetComponent<SpriteRenderer>().sprite = spearmintSmoothieSprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel];
							break;
						case 396:
							selectedObject.GetComponent<SpriteRenderer>().sprite = roseSmoothieSprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel];
							break;
						case 419:
							selectedObject.GetComponent<SpriteRenderer>().sprite = forestBerrySmoothieSprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].upgradeLevel];
							break;
					}
					break;
				case "SpecialItem2":
					selectedObject.GetComponent<SpriteRenderer>().sprite = cakepopDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
					break;
			}
			// What is carried draws over the kitchen, and goes back here if it is put nowhere.
			selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 19;
			destinationPos = selectedObject.transform.position;
		}
		// Cleared on the tap only; a discard during it keeps the drop sounds quiet.
		wrongDelivery = true;
	}

	/// <summary>
	/// Drag handler. The carried copy follows the pointer, held offsetY above it, once the pointer
	/// has left the press position. The bin opens while it is over it, and a customer whose order
	/// it matches grows a little, with the matching order bubble.
	/// </summary>
	public void OnMouseDragCustom()
	{
		if (resultScreen.activeSelf || GameManager.canGoInside == false)
		{
			return;
		}

		if (inputType == InputType.SelectAndPut && selectedObject != null)
		{
			mousePositionMoved1 = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
			mousePositionMoved = new Vector3(Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
			if (mousePositionMoved1 != mousePositionPressed)
			{
				// OnMouseUpCustom reads moved to tell a drop from a tap.
				moved = true;
				selectedObject.transform.position = Camera.main.ScreenToWorldPoint(mousePositionMoved);
			}

			ResetCustomerOrderScale();
			RaycastHit hit;
			if (Physics.Raycast(selectedObject.transform.position, Vector3.forward, out hit))
			{
				dustbin.transform.Find("open").gameObject.SetActive(hit.collider.name.Equals("DustBin"));
				dustbin.transform.Find("close").gameObject.SetActive(!hit.collider.name.Equals("DustBin"));

				for (int i = 0; i < scaleCustomers.Length; i++)
				{
					scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
				}
				if (hit.collider.gameObject.name.Contains("Customer"))
				{
					// The customers at the front (the first three) grow less than the others.
					ScaledDeliveryItems scaledObj = CheckProductDelivery(hit.collider.transform, selectedObject.transform);
					int c = System.Array.FindIndex(scaleCustomers, s => s.customerobj == hit.collider.transform);
					if (scaledObj.isScaleCustomer && c >= 0)
					{
						float grow = c < 3 ? 0.005f : 0.015f;
						scaleCustomers[c].customerobj.localScale = new Vector3(scaleCustomers[c].originalScaleX + grow, scaleCustomers[c].originalScaleY + grow, 1);
					}
				}
			}
		}
	}

	/// <summary>
	/// Release handler. A copy dragged onto a slot is put there (a cup or cone on an empty maker
	/// slot, a topping on an ice cream, a finished ice cream into an empty fridge slot); onto a
	/// customer it is served (CheckProduct); onto the bin it is thrown away. Anything else, or a
	/// tap without a drag, sends the copy back (TraverseBack, then OnMouseUpCustom1).
	/// </summary>
	public void OnMouseUpCustom()
	{
		dustbin.transform.Find("open").gameObject.SetActive(false);
		dustbin.transform.Find("close").gameObject.SetActive(true);
		Global.isTapped = false;

		if (inputType == InputType.SelectAndPut && selectedObject != null)
		{
			if (moved)
			{
				// The ray runs from z = -5 to the sprite plane at the copy's x and y.
				Vector3 position = new Vector3(selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
				if (Physics.Raycast(position, Vector3.forward, out hit1, 5f))
				{
					string name = hit1.collider.gameObject.name;
					if (name.StartsWith("IcecreamSlot_") || name.StartsWith("FridgeSlot_"))
					{
						if (!isItemSelected)
						{
							PutSelectedToTarget(hit1.collider.transform);
						}
						else if (itemSelected.name.Equals("Item") && name.StartsWith("FridgeSlot_") && !OnBoarding.instance.onBoardingPlaying)
						{
							PutIcecreamInFridge(hit1.collider.transform);
						}
						else
						{
							shouldMove = true;
						}
					}
					else if (name.Contains("Customer"))
					{
						// A customer still walking in or out can't be served; one drop tries one match.
						MoveCustomer moveCustomer = hit1.collider.GetComponent<MoveCustomer>();
						if (!moveCustomer.isComing && !moveCustomer.isGoing && canMatchWithCustomers)
						{
							CheckProduct(hit1.collider.transform, itemSelected.transform);
						}
						canMatchWithCustomers = false;
						if (!matched)
						{
							shouldMove = true;
						}
						else
						{
							ResetCustomerOrderScale();
						}
						matched = false;
					}
					else if (name.Contains("DustBin") && !OnBoarding.instance.onBoardingPlaying)
					{
						HandleDustBin();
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
			else
			{
				// A tap without a drag puts the copy back at once.
				shouldMove = true;
			}
		}

		moved = false;
		matched = false;

		// With no cake pop left, the refill item shows.
		if (Global.CakePopUnlock != 0 && Global.CakePopCount <= 0)
		{
			if (!refillSpecialItem.activeSelf)
			{
				refillSpecialItem.SetActive(true);
				InGameState.instance.ComputeSize();
			}
			SpecialItem2.instance.shadowObj[0].SetActive(false);
		}

		GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.playFor1HourStraight);
		if (shouldMove)
		{
			shouldMove = false;
			StartCoroutine(TraverseBack());
		}
	}

	/// <summary>
	/// The end of a release that put nothing anywhere: the item the copy was taken from shows
	/// again and the copy is dropped. A tutorial step that asked for the drop asks for the pick
	/// again.
	/// </summary>
	public void OnMouseUpCustom1()
	{
		if (itemSelected != null)
		{
			itemSelected.SetActive(true);
			if (itemSelected.GetComponent<SpriteRenderer>() != null)
			{
				itemSelected.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		if (ingredientobject != null)
		{
			ingredientobject.GetComponent<SpriteRenderer>().enabled = true;
			ingredientobject.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
			ingredientobject = null;
		}
		if (SpecialItem2.instance.selectedPeace != null)
		{
			SpecialItem2.instance.selectedPeace = null;
		}
		canMatchWithCustomers = false;
		KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
		ResetCustomerOrderScale();
		for (int i = 0; i < scaleCustomers.Length; i++)
		{
			scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
		}

		if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DropTheWaferConeOnTheSlot)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DropTheWaferConeOnTheSlot);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapOnCandyFlossWafer);
		}
		if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DropTheSourPatchOnIceCream)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DropTheSourPatchOnIceCream);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.PickTheSourPatch);
		}
	}

	/// <summary>
	/// The copy slides back to where it was picked up, then the release is finished. A release
	/// during the slide starts another one; whichever arrives first finishes.
	/// </summary>
	IEnumerator TraverseBack()
	{
		while (selectedObject != null && Vector2.Distance(selectedObject.transform.position, destinationPos) > 0.2f)
		{
			selectedObject.transform.position = Vector2.MoveTowards(selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
			yield return new WaitForEndOfFrame();
		}
		if (selectedObject != null)
		{
			OnMouseUpCustom1();
		}
	}
	#endregion

	#region Put and select
	/// <summary>
	/// A maker button starts its nozzle, or stops it while it pours. In the tutorial the start
	/// asks for the stop, and the stop is taken once the flavour is in.
	/// </summary>
	void TapIcecreamMakerButton(int slot)
	{
		if (!OnBoarding.instance.onBoardingPlaying)
		{
			if (isIcecreamPouring[slot])
			{
				StopIcecreamMaker(slot);
			}
			else
			{
				StartIcecreamMaker(slot);
			}
		}
		else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart)
		{
			StartIcecreamMaker(slot);
			if (isIcecreamPouring[slot])
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop);
			}
		}
		else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop && isIcecreamPouring[slot] &&
				 icecreamSlot[slot].GetChild(0).GetComponent<ProductManager>().ingredientIDs.Contains(icecreamFlavourID[slot]))
		{
			StopIcecreamMaker(slot);
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStop);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ShowIceCreamOverflowMsg);
		}
	}

	/// <summary>
	/// Puts the carried cone, cup or topping on a slot. A cup or cone goes on an empty maker slot
	/// (the tutorial's cone on the lavender slot); a topping goes on an ice cream that holds its
	/// flavour and not yet this topping, and whose nozzle has stopped. Anything else goes back.
	/// </summary>
	void PutSelectedToTarget(Transform slot)
	{
		PlateDetails plate = slot.GetComponent<PlateDetails>();
		ProductManager icecream = slot.GetChild(0).GetComponent<ProductManager>();
		int makerSlot = System.Array.IndexOf(icecreamSlot, slot);
		bool isCone = selectedObject.name.Contains("CandyFlossCone_");
		if (isCone || selectedObject.name.Contains("CupStack"))
		{
			if (makerSlot >= 0 && plate.isEmpty && (!OnBoarding.instance.onBoardingPlaying ||
				(OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DropTheWaferConeOnTheSlot && makerSlot == 0)))
			{
				plate.isEmpty = false;
				icecream.gameObject.SetActive(true);
				if (isCone)
				{
					icecream.SetPlateItemsForIcecream(66);
					// The cone leaves the candy floss maker, which fills it again with its next batch.
					ingredientobject.SetActive(false);
					ingredientobject.GetComponent<SpriteRenderer>().enabled = true;
					ingredientobject.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
					ingredientobject = null;
					StartCandyFlossAutoCooker();
				}
				else
				{
					icecream.transform.Find("Cup").gameObject.SetActive(true);
				}
				SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
				KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
				if (OnBoarding.instance.onBoardingPlaying)
				{
					OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DropTheWaferConeOnTheSlot);
					OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapOnTheIceCreamMakerButtonStart);
				}
				return;
			}
		}
		else if (selectedObject.GetComponent<IngredientDetails>())
		{
			int id = selectedObject.GetComponent<IngredientDetails>().ID;
			bool hasFlavour = System.Array.Exists(icecreamFlavourID, flavour => icecream.ingredientIDs.Contains(flavour));
			if (!plate.isEmpty && hasFlavour && (makerSlot < 0 || !isIcecreamPouring[makerSlot]) && icecream.canPutIngredients && !icecream.ingredientIDs.Contains(id) &&
				(!OnBoarding.instance.onBoardingPlaying || OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DropTheSourPatchOnIceCream))
			{
				icecream.SetPlateItemsForIcecream(id);
				SoundManager.instance.PlaySFX(SoundState.SFX_ON_PLATE);
				KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
				if (OnBoarding.instance.onBoardingPlaying)
				{
					OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.DropTheSourPatchOnIceCream);
					OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.ServeIceCreamToCustomer);
				}
				return;
			}
		}
		shouldMove = true;
	}

	/// <summary>
	/// A finished ice cream (one that is a product) taken from a slot goes into an empty fridge
	/// slot: the fridge's ice cream takes its cup and ingredients, and the slot it came from is
	/// emptied. Anything else goes back.
	/// </summary>
	void PutIcecreamInFridge(Transform slot)
	{
		ProductManager source = itemSelected.GetComponent<ProductManager>();
		ProductManager target = slot.GetChild(0).GetComponent<ProductManager>();
		if (slot.GetComponent<PlateDetails>().isEmpty && source.productID != -1)
		{
			slot.GetComponent<PlateDetails>().isEmpty = false;
			target.gameObject.SetActive(true);
			target.transform.Find("Cup").gameObject.SetActive(itemSelected.transform.Find("Cup").gameObject.activeSelf);
			foreach (int id in source.ingredientIDs)
			{
				target.SetPlateItemsForIcecream(id);
			}
			EmptyIcecreamSlot(itemSelected.transform.parent);
			canMatchWithCustomers = false;
			SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PUT_DOWN);
			KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
		}
		else
		{
			shouldMove = true;
		}
	}

	/// <summary>
	/// Picks up the ice cream of a slot: its copy is carried and the ice cream hidden meanwhile.
	/// </summary>
	void SelectItemFromSlab(Transform itemSelected)
	{
		mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
		moved = false;
		selectedObject = Instantiate(itemSelected.gameObject);
		selectedObject.transform.position = itemSelected.position;
		scaleX = itemSelected.localScale.x;
		scaleY = itemSelected.localScale.y;
		this.itemSelected = itemSelected.gameObject;
		this.itemSelected.SetActive(false);
		isItemSelected = true;
		canMatchWithCustomers = true;
		SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
		// The ice cream's layers draw over it.
		for (int i = 0; i < selectedObject.transform.childCount; i++)
		{
			selectedObject.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 20;
		}
	}

	/// <summary>
	/// With the auto cooker on, the candy floss maker starts its next batch as soon as a cone is
	/// used (the maker ignores it while it cooks, and fills every empty cone when done).
	/// </summary>
	void StartCandyFlossAutoCooker()
	{
		if (Global.isAutoCookerEnabledForIceCream)
		{
			startCandyFlossMaker = true;
			CandyFlossMaker.instance.StartNow();
		}
	}

	/// <summary>
	/// Collects a customer's coin: its amount and XP are paid, its place is freed, and coins picked
	/// within 5 seconds of each other, place after place, make a streak.
	/// </summary>
	void CollectCoin(GameObject go)
	{
		Transform target = go.transform.parent;
		CoinValue coinValue = go.GetComponent<CoinValue>();
		GenerateCollectableCoins.instance.isMenuHUD = false;
		if (target.name.Equals("C1") || target.name.Equals("C2") || target.name.Equals("C3") || target.name.Equals("C4"))
		{
			GenerateCollectableCoins.instance.GenerateCoinsInGame(10, go.transform.position, targetPosForCollectable.position);
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_COIN_PICK);
		if (Time.time - coinPickStartTime > 5)
		{
			coinIndex = 0;
		}
		if (coinIndex == 0)
		{
			coinPickStartTime = Time.time;
		}
		coinIndex++;

		for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++)
		{
			if (CustomerSpawnHandler.instance.placeDetails[i].PlaceTransform == target)
			{
				GameManager.coinsCollected = GameManager.coinsCollected + coinValue.amount;
				PlayerExperience.PX = PlayerExperience.PX + coinValue.XP;
				Global.totalXPEarned = Global.totalXPEarned + coinValue.XP;
				if (coinValue.placeID == coinIndex + 1)
				{
					coinIndex = coinValue.placeID;
				}
				else
				{
					coinIndex = -1;
				}
				PlayerExperience.CalculatePlayerExperience();
				CustomerSpawnHandler.instance.placeDetails[i].IsBusy = false;
				// The customer's record is marked before its place forgets it.
				CustomerHandler.instance.customerDetails[CustomerSpawnHandler.instance.placeDetails[i].CustomerID].IsCoinCollected = true;
				coinValue.amount = 0;
				coinValue.placeID = -1;
				go.SetActive(false);
				if (go.transform.GetChild(0).gameObject.activeSelf)
				{
					go.transform.GetChild(0).gameObject.SetActive(false);
				}
				CustomerSpawnHandler.instance.placeDetails[i].CustomerID = -1;
				break;
			}
		}
	}
	#endregion

	/// <summary>
	/// Throws the carried copy away, charging what it cost: a cone its ingredient price (the cone
	/// leaves the candy floss maker), a topping its ingredient price, an ice cream its price (its
	/// slot is emptied), a smoothie or a cake pop its price (the cup goes back empty, the cake pop
	/// leaves the tray). A cup from the stack costs nothing.
	/// </summary>
	public void HandleDustBin()
	{
		if (selectedObject != null)
		{
			wrongDelivery = false;
			SoundManager.instance.PlaySFX(SoundState.SFX_DUST_BIN_DUMP);
			int coinsLost = 0;
			if (selectedObject.name.Contains("CandyFlossCone_"))
			{
				coinsLost = ingredientobject.GetComponent<IngredientDetails>().price;
				ingredientobject.SetActive(false);
				ingredientobject.GetComponent<SpriteRenderer>().enabled = true;
				ingredientobject.transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
				ingredientobject = null;
				StartCandyFlossAutoCooker();
			}
			else if (selectedObject.GetComponent<IngredientDetails>())
			{
				// The toppings' place in the city's ingredient table is their id less 66.
				IngredientUpgrade ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[selectedObject.GetComponent<IngredientDetails>().ID - 66];
				coinsLost = ingredientUpgrade.price[ingredientUpgrade.upgradeLevel];
			}
			else if (selectedObject.GetComponent<ProductManager>())
			{
				coinsLost = itemSelected.GetComponent<ProductManager>().productPrice;
				EmptyIcecreamSlot(itemSelected.transform.parent);
			}
			else if (selectedObject.name.Equals("Main Beverage"))
			{
				coinsLost = selectedObject.GetComponent<ProductDetails>().price;
				BeverageManager.instance.ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
			}
			else if (selectedObject.name.Equals("SpecialItem2"))
			{
				coinsLost = selectedObject.GetComponent<ProductDetails>().price;
				itemSelected.GetComponent<SpriteRenderer>().enabled = true;
				SpecialItem2.instance.ResetAfterRightDelivery();
			}

			if (!selectedObject.name.Contains("CupStack"))
			{
				if (GameManager.coinsCollected <= 0)
				{
					Global.isDishDumpInDustbinWhileEarningZero = true;
					GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
				}
				Global.discardDishesIntoDustbinInALevel++;
				scoreDeduction.text = "-" + coinsLost;
				scoreDeductionAnimator.SetTrigger("DeductTrigger");
				// coinsLost is assigned, not added to: each discard carries its own price.
				GameManager.coinsLost = coinsLost;
			}
			canMatchWithCustomers = false;
			KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
		}
	}

	/// <summary>
	/// Enlarges each active order bubble of the customer that the carried copy matches: an ice
	/// cream by its product id, a smoothie or a cake pop by its ProductDetails id. Called on every
	/// drag frame, so the scale grows up to its cap. isScaleCustomer tells whether one matched.
	/// </summary>
	ScaledDeliveryItems CheckProductDelivery(Transform customer, Transform item)
	{
		ScaledDeliveryItems scaledDeliveryItem = new ScaledDeliveryItems();
		if (customer.childCount > CustomerHandler.customerDefaultChildCount)
		{
			for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--)
			{
				if (customer.GetChild(i).gameObject.activeSelf)
				{
					int myDeliveryID = customer.GetChild(i).GetComponent<ProductDetails>().ID;
					// The bubbles' resting scales: ice creams 0, smoothies 1, cake pops 2.
					int kind = -1;
					if (item.GetComponent<ProductManager>())
					{
						if (item.GetComponent<ProductManager>().productID == myDeliveryID)
						{
							kind = 0;
						}
					}
					else if (item.GetComponent<ProductDetails>() && item.GetComponent<ProductDetails>().ID == myDeliveryID)
					{
						kind = myDeliveryID == 475 ? 2 : 1;
					}
					if (kind >= 0)
					{
						float original = deliveryItemOrignalScale[kind];
						float scaleValueX = Mathf.Clamp(customer.GetChild(i).localScale.x * scaleOnDrag, original, original + maxScaledSizeOfDeliveryItem);
						float scaleValueY = Mathf.Clamp(customer.GetChild(i).localScale.y * scaleOnDrag, original, original + maxScaledSizeOfDeliveryItem);
						customer.GetChild(i).localScale = new Vector3(scaleValueX, scaleValueY, customer.GetChild(i).localScale.z);
						scaledDeliveryItem.objTransform = customer.GetChild(i);
						scaledDeliveryItem.originalScale = original;
						scaledDeliveryItem.isScaleCustomer = true;
					}
				}
			}
		}
		return scaledDeliveryItem;
	}
}
