/*
 * Starts a drag from a slab or oven slot and resets kitchen state between runs. Both selection
 * methods act only when nothing is held and the source slot is active. They clone the touched item
 * into selectedObject and remember the source slot in itemSelected. ResetProgress clears product
 * data on every slab and oven slot, destroys any held clone, and hides customers, particles and
 * cola dispensers. It also empties the customer detail lists. The two ResetCustomerOrderScale
 * overloads put the order icons attached to customers back at their default scales, either for all
 * customers or for one index.
 */
using UnityEngine;
using DG.Tweening;

public partial class PizzaKitchenManager : MonoBehaviour{

	/// <summary>
	/// Begins a drag from a slab slot. The null check on selectedObject keeps one held item at a
	/// time. The slab original is deactivated rather than moved, so the clone alone is visible
	/// while dragging.
	/// </summary>
	void SelectItemFromSlab(Transform itemSelected){
		if (selectedObject == null){			
			if(itemSelected.gameObject.activeSelf){
				// The press position is stored with z set to scaleOffset, and moved starts false
				// for each new press.
				mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
				moved = false;
				// The clone is placed at the slot's world position so it appears exactly where the
				// original was.
				selectedObject = Instantiate(itemSelected.gameObject);
				selectedObject.transform.position = itemSelected.position;
				this.itemSelected = itemSelected.gameObject;
				this.itemSelected.transform.position = itemSelected.position;
				// The original stays hidden until other code reactivates it; the clone stands in
				// for it.
				this.itemSelected.SetActive(false);
				isItemSelected = true;
				canMatchWithCustomers = true;
				// Onboarding only advances when the clone's first child is active. Each branch
				// hides the current tutorial message and shows the next one. The step is chosen by
				// previousBoardingID.
				if (selectedObject.transform.GetChild (0).gameObject.activeSelf) {
					if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime) {
						if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.roundPizzaReadyForBakingMsg) {
							OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.roundPizzaReadyForBakingMsg);
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.roundPizzaPlaceInTheOvenMsg);
							// The Global flag is set before the event is sent, so this event goes
							// out only while the flag was still false.
							if (!Global.IsFTUE031_L2_FTUEPutItInTheOven_DragStart) {
								Global.IsFTUE031_L2_FTUEPutItInTheOven_DragStart = true;
								AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven_dragStart);
							}
						} else if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg) {
							OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.pizzaInAdvancePlaceInOvenMsg);
							OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.pizzaInAdvanceDragMsg);
							if (!Global.IsFTUE040_L2_FTUEPutItInTheOven2_DragStart) {
								Global.IsFTUE040_L2_FTUEPutItInTheOven2_DragStart = true;
								AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven2_dragStart);
							}
						} else if (OnBoarding.instance.previousBoardingID == InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg) {
							if (!Global.IsFTUE047_L2_FTUEPizza2ServeToCustomer_DragStart) {
								Global.IsFTUE047_L2_FTUEPizza2ServeToCustomer_DragStart = true;
								AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizza2_serve_to_customer_dragStart);
							}
						}
					} else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial) {
						// In the olive tutorial the messages swap on any qualifying pickup,
						// without checking which message was shown before.
						OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.tomatoSaucePizzaPizzaInOvenMsg);
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.tomatoSaucePizzaDragMsg);
						if (!Global.IsFTUE052_L2_FTUEPutItInTheOven3_DragStart) {
							Global.IsFTUE052_L2_FTUEPutItInTheOven3_DragStart = true;
							AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_put_it_in_the_oven3_dragStart);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Begins a drag from an oven slot. Unlike the slab path, the original stays active and only
	/// its sprites are hidden. The clone is also rescaled and rotated into the delivery pose. There
	/// is no check on the first child here.
	/// </summary>
	void SelectItemFromOven(Transform itemSelected){
		if (selectedObject == null) {
			if(itemSelected.gameObject.activeSelf){
				mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
				moved = false;
				selectedObject = Instantiate (itemSelected.gameObject);
				selectedObject.transform.position = itemSelected.position;
				this.itemSelected = itemSelected.gameObject;
				this.itemSelected.transform.position = itemSelected.position;
				isItemSelected = true;
				// These steps run only when the slot's parent carries a PizzaOven: it marks the
				// oven as in hand, plays the pickup sound and hides sprites.
				if (this.itemSelected.transform.parent.GetComponent<PizzaOven> ()) {
					this.itemSelected.transform.parent.GetComponent<PizzaOven> ().isInHand = true;
					SoundManager.instance.PlaySFX (SoundState.SFX_ITEM_PICK_FROM_OVEN);
					// Sprites are hidden two levels deep: each active child and each active
					// grandchild. Every such object needs a SpriteRenderer, or GetComponent
					// returns null and the assignment throws. Inactive objects and deeper levels
					// are left untouched.
					for (int i = 0; i < this.itemSelected.transform.childCount; i++) {
						if (this.itemSelected.transform.GetChild (i).gameObject.activeSelf) {
							Transform child = this.itemSelected.transform.GetChild (i);
							child.GetComponent<SpriteRenderer> ().enabled = false;
							for (int j = 0; j < child.childCount; j++) {
								if (child.GetChild (j).gameObject.activeSelf) {
									child.GetChild (j).GetComponent<SpriteRenderer> ().enabled = false;
								}
							}
						}
					}
				}
				// The clone's x and y become 1.15 times deliveryItemOrignalScale[1], and z is
				// kept. For example, an entry of 0.8 gives 0.92. Index 1 is used whatever the item
				// is.
				selectedObject.transform.localScale = new Vector3 (deliveryItemOrignalScale[1] * 1.15f, deliveryItemOrignalScale[1] * 1.15f, selectedObject.transform.localScale.z);
				selectedObject.transform.localRotation = deliveryRotationForPizza;
				// destinationPos holds the slot's position.
				destinationPos = this.itemSelected.transform.position;
				// The root sprite is hidden even when the parent has no PizzaOven.
				this.itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
				canMatchWithCustomers = true;
				// This flag is set on any oven pickup, whether or not onboarding is playing.
				if (!Global.IsFTUE034_L2_FTUEPizzaServeToCustomer_DragStart) {
					Global.IsFTUE034_L2_FTUEPizzaServeToCustomer_DragStart = true;
					AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizza_serve_to_customer_dragStart);
				}
				// Oven pickups check currentBoardingID, while slab pickups check
				// previousBoardingID.
				if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaOrderedFirstTime) {
					if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.roundPizzaIsDoneBakingMsg) {
						OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.roundPizzaIsDoneBakingMsg);
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.roundPizzaReadyToServeMsg);
					}
					if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pizzaInAdvanceReadyMsg) {
						OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.pizzaInAdvanceReadyMsg);
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.pizzaInAdvancePlaceItOnTheTableTopMsg);
						// Both the dragStart and done flags for the empty-slot step are set here
						// at pickup time.
						if (!Global.IsFTUE045_L2_FTUEPizza2DragToEmptySLot_DragStart) {
							Global.IsFTUE045_L2_FTUEPizza2DragToEmptySLot_DragStart = true;
							AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizza2_drag_to_empty_slot_dragStart);
						}
						if (!Global.IsFTUE046_L2_FTUEPizza2DragToEmptySLot_Done) {
							Global.IsFTUE046_L2_FTUEPizza2DragToEmptySLot_Done = true;
							AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.ftue_l2_pizza2_drag_to_empty_slot_done);
						}
					}
				} else if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.pizzaBakeWithOliveTutorial) {
					if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg) {
						OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg);
						OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.tomatoSaucePizzaServeToTheCustomerMsg);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns every slab and oven slot to an empty state, drops any held item and clears customers
	/// and beverages.
	/// </summary>
	public void ResetProgress(){
		for (int i = 0; i < slab.Length; i++) {
			// productID -1 marks the slot as holding no product. Price and XP go to 0 and the
			// sprite name becomes empty.
			slab [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = null;
			ProductManager productManager = slab [i].GetChild (0).GetComponent<ProductManager> ();
			productManager.isItemPrepared = false;
			productManager.productID = -1;
			productManager.productPrice = 0;
			productManager.XP = 0;
			productManager.spriteName = string.Empty;
			// Entries are removed from the end, so the same list object is kept and left empty.
			// ingredientContains, by contrast, becomes null, so readers of it must handle null.
			for (int j = productManager.ingredientIDs.Count - 1; j >= 0; j--) {
				productManager.ingredientIDs.RemoveAt (j);
			}
			productManager.ingredientContains = null;
			// Slab backgrounds get alpha 0, making them fully transparent. Oven slots below keep
			// their color.
			slab [i].transform.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 0);
		}
		// Oven slots get the same product clearing as the slabs.
		for (int i = 0; i < pizzaOven.Length; i++) {
			pizzaOven [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = null;
			ProductManager productManager = pizzaOven [i].GetChild (0).GetComponent<ProductManager> ();
			productManager.isItemPrepared = false;
			productManager.productID = -1;
			productManager.productPrice = 0;
			productManager.XP = 0;
			productManager.spriteName = string.Empty;
			for (int j = productManager.ingredientIDs.Count - 1; j >= 0; j--) {
				productManager.ingredientIDs.RemoveAt (j);
			}
			productManager.ingredientContains = null;
		}
		isItemSelected = false;
		itemSelected = null;
		// The held clone is scaled to scaleX and scaleY before it is destroyed. Both values are
		// then zeroed and doScale is set to true.
		if (selectedObject != null) {
			selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
			Destroy (selectedObject);
		}
		scaleX = 0f;
		scaleY = 0f;
		doScale = true;
		selectedObject = null;
		// -1 means no slab is selected.
		selectedSlab = -1;
		for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++) {
			CustomerHandler.instance.Customers [i].gameObject.SetActive (false);
		}
		// Slab item objects are deactivated after their data has been cleared.
		for (int i = 0; i < slab.Length; i++) {
			slab [i].GetChild (0).gameObject.SetActive (false);
		}
		DisableAllParticles ();
		// When appetizers are unlocked, the raw appetizer object for the current product upgrade
		// level is reactivated. Plate sprites are then cleared up to the capacity of the current
		// appliance level. For example, appliance level 2 clears capacity[2] plates, and plates
		// beyond that count keep their sprite. Both lookups use index 1 of the upgrade arrays.
		if (Global.isAppetizerUnlocked) {
			appetizerRaw [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade[1].upgradeLevel].SetActive (true);
			int appLevel = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1].upgradeLevel;
			int capacity = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1].capacity [appLevel];
			for (int i = 0; i < capacity; i++) {
				appetizerPlates [i].transform.GetChild (1).transform.GetComponent<SpriteRenderer> ().sprite = null;
			}
		}
		// colaDrop must have at least as many entries as colaDispencer, since both use the same
		// index.
		for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
			BeverageManager.instance.colaDispencer [i].transform.gameObject.SetActive (false);
			BeverageManager.instance.colaDrop [i].gameObject.SetActive (false);
		}
		CustomerHandler.instance.customerDetails.Clear ();
		CustomerHandler.instance.customerDetailsForTotal.Clear ();
	}

	/// <summary>
	/// For each customer with a non-empty customerDetail, this walks the children from the last one
	/// down to customerDefaultChildCount; children before that index are never touched. A child is
	/// matched by its name against pizzaTop names. The fourteen single items use
	/// deliveryItemOrignalScale[0], doublecheese uses [1], doublemushroom uses [2], and cola is
	/// fixed at 0.9. Unmatched names keep their scale.
	/// </summary>
	void ResetCustomerOrderScale(){
		for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++) {
			if (CustomerHandler.instance.Customers [i].GetComponent<MoveCustomer> ().customerDetail != null &&
				CustomerHandler.instance.Customers [i].GetComponent<MoveCustomer> ().customerDetail.Count > 0) {
				// Example: with customerDefaultChildCount 3 and 5 children, indices 4 and then 3
				// are visited.
				for (int child = CustomerHandler.instance.Customers [i].childCount - 1; child >= CustomerHandler.customerDefaultChildCount; child--) {
					string customerItem = CustomerHandler.instance.Customers [i].GetChild (child).gameObject.name;
					if (customerItem == pizzaTop.slice.ToString () ||
						customerItem == pizzaTop.cheese.ToString () ||
						customerItem == pizzaTop.mushroom.ToString () ||
						customerItem == pizzaTop.tomato.ToString () ||
						customerItem == pizzaTop.donut.ToString () ||
						customerItem == pizzaTop.onion.ToString () ||
						customerItem == pizzaTop.chilli.ToString () ||
						customerItem == pizzaTop.olive.ToString () ||
						customerItem == pizzaTop.bacon.ToString () ||
						customerItem == pizzaTop.ham.ToString () ||
						customerItem == pizzaTop.ronaldo.ToString () ||
						customerItem == pizzaTop.papperoni.ToString () ||
						customerItem == pizzaTop.sausage.ToString () ||
						customerItem == pizzaTop.fish.ToString ()
					) {
						// z is always reset to 1, whatever it was before.
						CustomerHandler.instance.Customers [i].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1f);
					}
					if (CustomerHandler.instance.Customers [i].GetChild (child).gameObject.name == pizzaTop.doublecheese.ToString ()) {
						CustomerHandler.instance.Customers [i].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[1], deliveryItemOrignalScale[1], 1f);
					}
					if (CustomerHandler.instance.Customers [i].GetChild (child).gameObject.name == pizzaTop.doublemushroom.ToString ()) {
						CustomerHandler.instance.Customers [i].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1f);
					}
					if (CustomerHandler.instance.Customers [i].GetChild (child).gameObject.name == pizzaTop.cola.ToString ()) {
						CustomerHandler.instance.Customers [i].GetChild (child).localScale = new Vector3 (0.9f, 0.9f, 1f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Does the same reset for one customer. customerID must be a valid index into Customers.
	/// </summary>
	public void ResetCustomerOrderScale(int customerID){
		if (CustomerHandler.instance.Customers [customerID].GetComponent<MoveCustomer> ().customerDetail != null &&
			CustomerHandler.instance.Customers [customerID].GetComponent<MoveCustomer> ().customerDetail.Count > 0) {
			// The loop runs backward down to customerDefaultChildCount, as in the overload for all
			// customers.
			for (int child = CustomerHandler.instance.Customers [customerID].childCount - 1; child >= CustomerHandler.customerDefaultChildCount; child--) {
				string customerItem = CustomerHandler.instance.Customers [customerID].GetChild (child).gameObject.name;
				if (customerItem == pizzaTop.slice.ToString () ||
					customerItem == pizzaTop.cheese.ToString () ||
					customerItem == pizzaTop.mushroom.ToString () ||
					customerItem == pizzaTop.tomato.ToString () ||
					customerItem == pizzaTop.donut.ToString () ||
					customerItem == pizzaTop.onion.ToString () ||
					customerItem == pizzaTop.chilli.ToString () ||
					customerItem == pizzaTop.olive.ToString () ||
					customerItem == pizzaTop.bacon.ToString () ||
					customerItem == pizzaTop.ham.ToString () ||
					customerItem == pizzaTop.ronaldo.ToString () || 
					customerItem == pizzaTop.papperoni.ToString () || 
					customerItem == pizzaTop.sausage.ToString () ||
					customerItem == pizzaTop.fish.ToString ()
				) {
					CustomerHandler.instance.Customers [customerID].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1f);
				}
				if (CustomerHandler.instance.Customers [customerID].GetChild (child).gameObject.name == pizzaTop.doublecheese.ToString ()) {
					CustomerHandler.instance.Customers [customerID].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[1], deliveryItemOrignalScale[1], 1f);
				}
				if (CustomerHandler.instance.Customers [customerID].GetChild (child).gameObject.name == pizzaTop.doublemushroom.ToString ()) {
					CustomerHandler.instance.Customers [customerID].GetChild (child).localScale = new Vector3 (deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1f);
				}
				if (CustomerHandler.instance.Customers [customerID].GetChild (child).gameObject.name == pizzaTop.cola.ToString ()) {
					CustomerHandler.instance.Customers [customerID].GetChild (child).localScale = new Vector3 (0.9f, 0.9f, 1f);
				}
			}
		}
	}
}
