using System.Collections;
using UnityEngine;

public partial class TapasKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    // Sprite names of the city's atlas (Game.spriteDict) that InGameState loads the sprites by.
    public static string[] WatermelonDispenserSpriteName;
    public static string[] bechamelSauceSpritesNames;
    public static string[] calamariSpritesNames;
    public static string[] chilliAioliSpritesNames;
    public static string[] chorizoSpritesNames;
    public static string[] croquetteSpritesNames;
    public static string[] cucumberFreskaDispenserSpriteName;
    public static string[] foodWarmerSpritesNames;
    public static string[] fryingPanSpritesNames;
    public static string[] lemonSliceSpritesNames;
    public static string[] marinatedOliveSpritesNames;
    public static string[] padronPepperSpritesNames;
    public static string[] patatasBravasSpritesNames;
    public static string[] pineappleFreskaDispenserSpriteName;
    public static string[] plateSpritesLeftNames;
    public static string[] plateSpritesNames;
    public static string[] tamarindFreskaDispenserSpriteName;
    public static string[] tresLechesCakeDeliverySpriteNames;
    public static string[] tresLechesCakeSpriteName;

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
        int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
        for (int i = 0; i < slab.Length; i++)
        {
            if (level < plateSprites.Length && slab[i].GetComponent<SpriteRenderer>() != null)
            {
                slab[i].GetComponent<SpriteRenderer>().sprite = plateSprites[level];
            }
        }
    }

    void CheckNoOfCustomerServedIn8Seconds()
    {
        MissionSystemManager.instance.Serve4CustomerIn8SecondsTapas();
    }

    void CheckNoOfCustomerServedIn8Secs()
    {
        MissionSystemManager.instance.Serve4CustomerIn8SecondsTapas();
    }

    void CheckOnOfCroquetteServedWithBechamelSauceIn5Secs()
    {
        MissionSystemManager.instance.Server4CroquetteWithBechamelSauceIn5Secs();
    }

    /// <summary>
    /// clipLength becomes the filling time of fresca dispenser dispenserID (appliances 2, 5, 8 and
    /// 9), so the filling sound lasts as long as the fill.
    /// </summary>
    public void CalculateClipLengthForFresca(int dispenserID)
    {
        int[] appliance = { 2, 5, 8, 9 };
        ApplianceUpgrade AU = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[appliance[dispenserID]];
        clipLength = AU.preprationTime[AU.upgradeLevel];
    }
}
