/*
 * Part of the kitchen controller that handles the player's current selection, the highlight
 * particles and the plate checks. It shows a hidden selected item again, or destroys a dragged
 * copy and resets every plate's scale. It switches particle objects on and off for plates, storage
 * slots and drink dispensers. Each particle array is used with the same index as the object it
 * highlights. Two checks report whether any plate, or every plate, holds a product.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;

public partial class KitchenManager : MonoBehaviour {

	public static int selectedSlab = -1;

	public static float[] increaseWaitingTime = new float[3]{0,10,15};

	public void EnableItem () {
		if (itemSelected != null) {
			itemSelected.SetActive(true);

			// An object named "Item" keeps its visible sprite on its parent, so the parent's
			// renderer is turned back on instead of its own.
			if (itemSelected.transform.name.Equals ("Item"))
				itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			else
				itemSelected.GetComponent<SpriteRenderer> ().enabled = true;			

			itemSelected = null;
		}

		// The flag is cleared even when nothing was selected, so calling this twice is harmless.
		isItemSelected = false;
	}

	public void DestroySelected () {		
		if (selectedObject != null) {

			
			// The stored scale is put back before Destroy, because Unity removes the object only
			// at the end of the frame.
			selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);

			Destroy (selectedObject);

			scaleX = scaleY = 0;

			doScale = true;
			selectedObject = null;

			// Every plate goes back to platesOrignalScale on x and y, and its own z is kept.
			for (int i = 0; i < slab.Length; i++)
				slab[i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);			
		}
	}



	void DisablePlateParticle()
	{

		// A plate whose first child is inactive holds nothing, so its particle is turned off.
		// plateParticleObject must be at least as long as slab.
		for (int i = 0; i < slab.Length; i++) {
            if (!slab[i].GetChild(0).gameObject.activeSelf)
            {
                plateParticleObject[i].SetActive(false);
            }
		}
	}

	void EnablePlateParticle() {
		for (int i = 0; i < slab.Length; i++) {
			ProductManager temp = slab [i].GetChild (0).GetComponent<ProductManager> ();

			// This is a plain substring test, so a name such as "dish10" also matches because of
			// its "0".
			if (temp.spriteName.Contains ("" + 0) || temp.spriteName.Contains ("" + 4) ){
				plateParticleObject [i].SetActive (true);
			}
		}

		for (int i = 0; i < storage.Length; i++) {
			// A slot with its collider off that does not hold a cooked ingredient is lifted to
			// sorting order 8, with its Sauce child at 9 so the sauce draws above it. A missing
			// Sauce child throws.
			if (!storage [i].GetComponent<BoxCollider> ().enabled && !storage[i].GetChild(0).name.Equals("Cooked Ingredient")) {
				storage [i].GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 8;
				storage [i].GetChild (0).Find ("Sauce").GetComponent<SpriteRenderer> ().sortingOrder = 9;
				storageParticle [i].SetActive (true);
			}
		}

		for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
			// Steam shows only on a visible dispenser whose product ID is 4.
			if (BeverageManager.instance.colaDispencer [i].GetComponent<ProductDetails> ().ID == 4 && BeverageManager.instance.colaDispencer [i].GetComponent<SpriteRenderer> ().enabled) {
				BeverageManager.instance.steamParticle [i].gameObject.SetActive (true);
			}
		}
	}


	public void DisableAllParticles()
	{
		for (int i = 0; i < plateParticleObject.Length; i++) {
			plateParticleObject [i].SetActive (false);
		}

		for (int i = 0; i < storageParticle.Length; i++) {
			storageParticle [i].SetActive (false);
		}

		for (int i = 0; i < BeverageManager.instance.steamParticle.Length; i++) {
			BeverageManager.instance.steamParticle [i].gameObject.SetActive (false);
		}
	}

	public void EnableDustBinCollider () {
		dustbin.GetComponent<BoxCollider> ().enabled = true;
	}

	public void DisableDustBinCollider () {
		dustbin.GetComponent<BoxCollider> ().enabled = false;
	}

	/// <summary>
	/// Returns false on the first plate whose productID is -1. With no plates it returns true.
	/// </summary>
	bool CheckForAllPastaOnPlates () {
		for (int i = 0; i < slab.Length; i++) {			
			ProductManager temp = slab [i].transform.GetChild (0).GetComponent<ProductManager> ();
			if (temp.productID == -1) {				
				return false;
			}			
		}

		return true;
	}

	/// <summary>
	/// True as soon as any plate holds a product. With no plates it returns false.
	/// </summary>
	bool CheckForMainDishMade () {
		for (int i = 0; i < slab.Length; i++) {			
			ProductManager temp = slab [i].transform.GetChild (0).GetComponent<ProductManager> ();
			if (temp.productID != -1)
				return true;
		}

		return false;
	}
}
