/*
 * Lets the player pick up a finished dish from a serving slab, wipes the kitchen and customer
 * state on a reset, and restores the scale of the order icons attached to customers.
 * SelectItemFromSlab clones the tapped slab item into selectedObject and hides the original. It
 * shares selectedObject, itemSelected, scaleX and scaleY with ResetProgress, which destroys that
 * clone and clears those fields. ResetProgress also empties each slab's product data, hides
 * customers, slab items, pan contents and cola objects, and clears CustomerHandler's detail lists.
 * The two ResetCustomerOrderScale overloads set each extra child of a customer to a scale chosen
 * by that child's name.
 */
using UnityEngine;
public partial class KitchenManager : MonoBehaviour
{
    #region PUBLIC_METHODS
    void SelectItemFromSlab(Transform itemSelected)
    {
        // Only one item can be carried at a time; while selectedObject is set, any further tap is
        // ignored.
        if (selectedObject == null)
        {
            // Stores the press position with scaleOffset as its z and clears moved, so each
            // pick-up starts from a fresh press.
            mousePositionPressed = new Vector3(Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            selectedObject = Instantiate(itemSelected.gameObject);
            scaleX = selectedObject.transform.localScale.x;
            scaleY = selectedObject.transform.localScale.y;
            selectedObject.transform.position = new Vector3(itemSelected.position.x, itemSelected.position.y, itemSelected.position.z);
            // These overwrite the values just read from the clone, so the stored scale is the slab
            // item's own local scale; ResetProgress writes it back onto the clone before
            // destroying it.
            scaleX = itemSelected.localScale.x;
            scaleY = itemSelected.localScale.y;

            // The original stays at its slab position in itemSelected but is hidden, so only the
            // clone is visible while the dish is carried.
            this.itemSelected = itemSelected.gameObject;
            this.itemSelected.transform.position = new Vector3(itemSelected.position.x, itemSelected.position.y, itemSelected.position.z);
            this.itemSelected.SetActive(false);
            this.isItemSelected = true;
            selectedObject.GetComponent<SpriteRenderer>().enabled = true;
            canMatchWithCustomers = true;
            // An empty slab, whose sprite is null, can still be picked up, but plays no sound and
            // does not advance the onboarding hints.
            if (selectedObject.GetComponent<SpriteRenderer>().sprite != null)
            {
                SoundManager.instance.PlaySFX(SoundState.SFX_PLATE_PICK_UP);
                // During onboarding, once pasta has been ordered for the first time, the
                // ready-to-serve hint is replaced by the drop-here hint.
                if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
                {
                    OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
                    OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                }
            }
        }
    }

    public void ResetProgress()
    {

        // Each slab's first child holds its product; the sprite and ProductManager fields are set
        // to empty values, with -1 as the product ID and 0 for price and XP.
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = null;
            ProductManager productManagerCache = slab[i].GetChild(0).GetComponent<ProductManager>();
            productManagerCache.productID = -1;
            productManagerCache.productPrice = 0;
            productManagerCache.XP = 0;
            productManagerCache.spriteName = string.Empty;
            // j is never incremented, so RemoveAt(0) repeats until Count is 0; a list of 3 IDs
            // takes three passes.
            for (int j = 0; j < productManagerCache.ingredientIDs.Count;)
            {
                productManagerCache.ingredientIDs.RemoveAt(j);
            }
            productManagerCache.ingredientContains = null;
            // Tints the slab itself back to opaque white.
            slab[i].transform.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
        }

        isItemSelected = false;
        itemSelected = null;
        // The clone gets its stored scale back before it is destroyed; scaleX and scaleY are
        // zeroed only after that, and selectedSlab is set to -1.
        if (selectedObject != null)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
        }
        scaleX = 0f;
        scaleY = 0f;
        doScale = true;
        selectedObject = null;
        selectedSlab = -1;
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < slab.Length; i++)
        {
            slab[i].GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < fryingPan.Length; i++)
        {
            fryingPan[i].GetChild(0).gameObject.SetActive(false);
        }
        DisableAllParticles();
        // The upgrade level of product upgrade 1 picks which raw appetizer object is shown. The
        // capacity of appliance upgrade 3 at its current level limits how many plates are cleared:
        // a capacity of 3 clears the sprites of plates 0, 1 and 2. appetizerPlates needs at least
        // that many entries.
        if (Global.isAppetizerUnlocked)
        {
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            int currentUpgrade;
            int maxCapacity;
            currentUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
            maxCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[currentUpgrade];
            for (int i = 0; i < maxCapacity; i++)
            {
                appetizerPlates[i].transform.GetChild(1).transform.GetComponent<SpriteRenderer>().sprite = null;
            }
        }

        // The loop is bounded by colaDispencer's length and uses the same index for colaDrop, so
        // colaDrop must be at least as long.
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++)
        {
            BeverageManager.instance.colaDispencer[i].transform.gameObject.SetActive(false);
            BeverageManager.instance.colaDrop[i].gameObject.SetActive(false);
        }
        // Both customer detail lists are emptied, so no order data remains after the reset.
        CustomerHandler.instance.customerDetails.Clear();
        CustomerHandler.instance.customerDetailsForTotal.Clear();
    }

    /// <summary>
    /// Skips customers whose customerDetail is null or empty. The remaining customers' children are
    /// walked from last down to customerDefaultChildCount, so the default children are never
    /// rescaled. Names 0 to 3, 5 and 6 take deliveryItemOrignalScale[0], name 4 takes 0.6, name 7
    /// takes deliveryItemOrignalScale[2], and names 8 and 9 take 0.75. Children with other names
    /// keep their scale.
    /// </summary>
    void ResetCustomerOrderScale()
    {
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            if (CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail != null && CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>().customerDetail.Count > 0)
            {
                for (int j = CustomerHandler.instance.Customers[i].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
                {
                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 0.ToString() || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 1.ToString() || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 2.ToString()
                        || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 3.ToString() || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 5.ToString()
                        || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 6.ToString()
                    )
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1f);
                    }

                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 4.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(0.6f, 0.6f, 1f);
                    }

                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 7.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1f);
                    }

                    if (CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 8.ToString()
                    || CustomerHandler.instance.Customers[i].GetChild(j).gameObject.name == 9.ToString())
                    {
                        CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(0.75f, 0.75f, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies the same name-to-scale rules to a single customer; customerID must be a valid index
    /// into Customers, and a customer with no order details is left unchanged.
    /// </summary>
    public void ResetCustomerOrderScale(int customerID)
    {
        if (CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail != null && CustomerHandler.instance.Customers[customerID].GetComponent<MoveCustomer>().customerDetail.Count > 0)
        {
            for (int j = CustomerHandler.instance.Customers[customerID].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
            {
                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 0.ToString() || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 1.ToString() || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 2.ToString()
                    || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 3.ToString() || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 5.ToString()
                    || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 6.ToString()
                )
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1f);
                }

                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 4.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(0.6f, 0.6f, 1f);
                }

                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 7.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(deliveryItemOrignalScale[2], deliveryItemOrignalScale[2], 1f);
                }

                if (CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 8.ToString()
                || CustomerHandler.instance.Customers[customerID].GetChild(j).gameObject.name == 9.ToString())
                {
                    CustomerHandler.instance.Customers[customerID].GetChild(j).localScale = new Vector3(0.75f, 0.75f, 1f);
                }
            }
        }

    }
    #endregion
}
