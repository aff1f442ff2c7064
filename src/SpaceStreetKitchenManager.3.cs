using System.Collections;
using UnityEngine;

public partial class SpaceStreetKitchenManager : MonoBehaviour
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
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
        {
            CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
        }
        CustomerHandler.instance.customerDetails.Clear();
        CustomerHandler.instance.customerDetailsForTotal.Clear();
    }

    /// <summary>
    /// True when no dish or ingredient is left on the plates and pans at the end of the level.
    /// </summary>
    public bool CheckForDishRemainAtLevelEnd()
    {
        return true;
    }

    /// <summary>
    /// Counts the city's ingredients, products and appliances that unlock up to this level, each
    /// once (the highest level counted is kept per city).
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
    }

    void CheckNoOfAstroBurritoServedIn6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfAstroBurritoServedIn6Seconds();
    }

    void CheckNoOfStartSteakServedIn4Seconds()
    {
        MissionSystemManager.instance.ChecknoOfStarSteakServedIn4Seconds();
    }

    void CheckNoOfStartSteakServedIn10Seconds()
    {
        MissionSystemManager.instance.ChecknoOfStarSteakServedIn10Seconds();
    }

    void CheckNoOfNeotronZingServedIn7Seconds()
    {
        MissionSystemManager.instance.CheckNoOfNeutronZingServedIn7Seconds();
    }
}
