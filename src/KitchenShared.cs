using System.Collections;
using UnityEngine;

/// <summary>
/// Steps that the city kitchen managers share. Each kitchen passes in its own objects (itself,
/// its plates, pans, sprites and selection fields), and its members call these.
/// </summary>
public static class KitchenShared
{
    /// <summary>
    /// Order bubbles (the children past a figure's own) go back to their resting scale.
    /// </summary>
    public static void ResetCustomerOrderScale(float[] deliveryItemOrignalScale)
    {
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            MoveCustomer moveCustomer = CustomerHandler.instance.Customers[i].GetComponent<MoveCustomer>();
            if (moveCustomer.customerDetail != null && moveCustomer.customerDetail.Count > 0)
            {
                for (int j = CustomerHandler.instance.Customers[i].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--)
                {
                    CustomerHandler.instance.Customers[i].GetChild(j).localScale = new Vector3(deliveryItemOrignalScale[0], deliveryItemOrignalScale[0], 1f);
                }
            }
        }
    }

    /// <summary>
    /// The player did what the hint shown asks: its next hint shows.
    /// </summary>
    public static void NextHint(InGameBoardingIDs shown, InGameBoardingIDs next)
    {
        if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == shown)
        {
            OnBoarding.instance.HideInGameOnBoarding(shown);
            OnBoarding.instance.DisplayInGameOnBoarding(next);
        }
    }

    /// <summary>
    /// Starts the collect-all-coins tutorial when exactly three coins are waiting; its coroutines
    /// run on the kitchen.
    /// </summary>
    public static void CheckAllCoinsCollected(MonoBehaviour kitchen)
    {
        if (!Global.isCollectAllCoinsOnBoardingDone)
        {
            int temp = 0;
            for (int i = 0; i < CustomerSpawnHandler.instance.coinObj.Length; i++)
            {
                // Counts coins that are placed at a customer spot and still visible.
                if (CustomerSpawnHandler.instance.coinObj[i].GetComponent<CoinValue>().placeID != -1 && CustomerSpawnHandler.instance.coinObj[i].gameObject.activeSelf)
                {
                    temp++;
                }
            }
            // The collect-all-coins tutorial starts when exactly three coins are waiting.
            if (temp == 3)
            {
                kitchen.StartCoroutine(DelayCoinCollect(kitchen));
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
            }
        }
    }

    static IEnumerator DelayCoinCollect(MonoBehaviour kitchen)
    {
        kitchen.StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1f));
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Clears the level: the selection, the dishes on the plates and pans, and the customers.
    /// </summary>
    public static void ResetProgress(ref bool isItemSelected, ref GameObject itemSelected, ref GameObject selectedObject, ref float scaleX, ref float scaleY, ref bool doScale, Transform[] slab, Transform[] fryingPan)
    {
        ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
        ResetPlates(slab);
        ResetPans(fryingPan);
        HideCustomers();
    }

    /// <summary>
    /// Drops the item being carried: the dragged copy gets its scale back and is destroyed.
    /// </summary>
    public static void ClearSelection(ref bool isItemSelected, ref GameObject itemSelected, ref GameObject selectedObject, ref float scaleX, ref float scaleY, ref bool doScale)
    {
        isItemSelected = false;
        itemSelected = null;
        if (selectedObject != null)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Object.Destroy(selectedObject);
        }
        scaleX = 0f;
        scaleY = 0f;
        doScale = true;
        selectedObject = null;
    }

    /// <summary>
    /// The dish on each plate is reset and hidden, and the plate itself reset.
    /// </summary>
    public static void ResetPlates(Transform[] slab)
    {
        for (int i = 0; i < slab.Length; i++)
        {
            if (slab[i].childCount > 0 && slab[i].GetChild(0).GetComponent<ProductManager>() != null)
            {
                slab[i].GetChild(0).GetComponent<ProductManager>().Reset();
                slab[i].GetChild(0).gameObject.SetActive(false);
            }
            if (slab[i].GetComponent<PlateDetails>() != null)
            {
                slab[i].GetComponent<PlateDetails>().ResetPlate();
            }
        }
    }

    /// <summary>
    /// Pans with their details are emptied; others just hide what they hold.
    /// </summary>
    public static void ResetPans(Transform[] fryingPan)
    {
        for (int i = 0; i < fryingPan.Length; i++)
        {
            if (fryingPan[i].GetComponent<FryingPanDetails>() != null)
            {
                fryingPan[i].GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
            }
            else if (fryingPan[i].childCount > 0)
            {
                fryingPan[i].GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Every customer is hidden and the customers' orders are forgotten.
    /// </summary>
    public static void HideCustomers()
    {
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
        }
        CustomerHandler.instance.customerDetails.Clear();
        CustomerHandler.instance.customerDetailsForTotal.Clear();
    }

    /// <summary>
    /// True when no dish is left on the plates.
    /// </summary>
    public static bool NoDishLeftOnPlates(Transform[] slab)
    {
        for (int i = 0; i < slab.Length; i++)
        {
            if (slab[i].childCount > 0 && slab[i].GetChild(0).GetComponent<ProductManager>() != null && slab[i].GetChild(0).GetComponent<ProductManager>().productID != -1)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when no pan is cooking anything.
    /// </summary>
    public static bool NoDishLeftInPans(Transform[] fryingPan)
    {
        for (int i = 0; i < fryingPan.Length; i++)
        {
            if (fryingPan[i].GetComponent<FryingPanDetails>() != null && !fryingPan[i].GetComponent<FryingPanDetails>().IsEmpty)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Drops the dragged copy of the selected item and gives the plates back their scale.
    /// </summary>
    public static void DestroySelected(ref GameObject selectedObject, ref float scaleX, ref float scaleY, ref bool doScale, Transform[] slab, float platesOrignalScale)
    {
        if (selectedObject != null)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Object.Destroy(selectedObject);
            scaleX = scaleY = 0;
            doScale = true;
            selectedObject = null;
            for (int i = 0; i < slab.Length; i++)
                slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
        }
    }

    public static void StartPreparingMainBeverage()
    {
        // Only dispensers whose parent StartGameplay switched on start preparing.
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++)
        {
            if (BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.activeSelf)
            {
                BeverageManager.instance.colaDrop[i].gameObject.SetActive(true);
                BeverageManager.instance.StartNow(i);
            }
        }
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (plateAppliance is the
    /// plate's index in the city's appliance upgrades).
    /// </summary>
    public static void ChangePlateSpriteAccordingToUpgradeLevel(int plateAppliance, Transform[] slab, Sprite[] plateSprites)
    {
        int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[plateAppliance].upgradeLevel;
        for (int i = 0; i < slab.Length; i++)
        {
            if (level < plateSprites.Length && slab[i].GetComponent<SpriteRenderer>() != null)
            {
                slab[i].GetComponent<SpriteRenderer>().sprite = plateSprites[level];
            }
        }
    }
}
