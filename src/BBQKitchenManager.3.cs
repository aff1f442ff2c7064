using System.Collections;
using UnityEngine;

public partial class BBQKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    public void EnableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Order bubbles (the children past a figure's own) go back to their resting scale.
    /// </summary>
    void ResetCustomerOrderScale()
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

    private void CheckAllCoinsCollected()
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
                StartCoroutine(DelayCoinCollect());
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
            }
        }
    }

    IEnumerator DelayCoinCollect()
    {
        StartCoroutine(OnBoarding.instance.DisplayOnBoardingAfterDelay(InGameBoardingIDs.collectAllCoins, 1f));
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }

    /// <summary>
    /// Clears the level: the selection, the dishes on the plates and pans, and the customers.
    /// </summary>
    public void ResetProgress()
    {
        isItemSelected = false;
        itemSelected = null;
        if (selectedObject != null)
        {
            selectedObject.transform.localScale = new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy(selectedObject);
        }
        scaleX = 0f;
        scaleY = 0f;
        doScale = true;
        selectedObject = null;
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
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
        }
        CustomerHandler.instance.customerDetails.Clear();
        CustomerHandler.instance.customerDetailsForTotal.Clear();
    }

    public void StartPreparingMainBeverage()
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
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel;
        for (int i = 0; i < slab.Length; i++)
        {
            if (level < plateSprites.Length && slab[i].GetComponent<SpriteRenderer>() != null)
            {
                slab[i].GetComponent<SpriteRenderer>().sprite = plateSprites[level];
            }
        }
    }

    void CheckNoOfBBQCornDogsServe3In6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBBQCornDogsServe3In6Seconds();
    }

    void CheckNoOfBBQMac_N_CheeseServe3In6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBBQMac_N_CheeseServe3In6Seconds();
    }

    void CheckNoOfBBQPork_N_ZucchiniServedIn10Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBBQPork_N_ZucchiniServedIn10Seconds();
    }

    void CheckNoOfBBQRootBeersServe3In6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBBQRootBeersServe3In6Seconds();
    }
}
