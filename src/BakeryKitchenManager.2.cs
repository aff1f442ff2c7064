using System.Collections;
using UnityEngine;

public partial class BakeryKitchenManager : MonoBehaviour
{
    // Sprite names of the city's atlas (Game.spriteDict) that InGameState loads the sprites by.
    public static string[] butterCreamRoundSpriteName;
    public static string[] butterCreamSquareSpriteName;
    public static string[] cherrySpriteName;
    public static string cupShadowSpriteName;
    public static string[] donutDeliverySpriteName;
    public static string donutShadowSpriteName;
    public static string[] glazeRoundCookedSpriteName;
    public static string[] glazeRoundSpriteName;
    public static string[] glazeSquareCookedSpriteName;
    public static string[] glazeSquareSpriteName;
    public static string[] hotChocolateDeliverySpriteName;
    public static string[] kiwiSpriteName;
    public static string[] mButterCreamRoundSpriteName;
    public static string[] mButterCreamSquareSpriteName;
    public static string[] mGlazeRoundCookedSpriteName;
    public static string[] mGlazeRoundSpriteName;
    public static string[] mGlazeSquareCookedSpriteName;
    public static string[] mGlazeSquareSpriteName;
    public static string[] mRoundCakeBaseCookedSpriteName;
    public static string mRoundCakeBasePlateSpriteName;
    public static string[] mRoundCakeBaseSpriteName;
    public static string[] mSquareCakeBaseCookedSpriteName;
    public static string mSquareCakeBasePlateSpriteName;
    public static string[] mSquareCakeBaseSpriteName;
    public static string[] pineappleSpriteName;
    public static string[] roundCakeBaseCookedSpriteName;
    public static string roundCakeBasePlateSpriteName;
    public static string[] roundCakeBaseSpriteName;
    public static string roundCakeBurntSpriteName;
    public static string[] roundKiwiSpriteName;
    public static string[] roundPineappleSpriteName;
    public static string[] squareCakeBaseCookedSpriteName;
    public static string squareCakeBasePlateSpriteName;
    public static string[] squareCakeBaseSpriteName;
    public static string squareCakeBurntSpriteName;
    public static string[] strawberryRoundSpriteName;
    public static string[] strawberrySquareSpriteName;
    public static string[] waffleDeliverySpriteName;

    public void EnableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = false;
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
    /// Counts the city's ingredients, products and appliances that unlock up to this level, each
    /// once (the highest level counted is kept per city).
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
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
    /// Each oven's light: red while it bakes, green while it is free.
    /// </summary>
    void SetBakeryOvenOnOffLight()
    {
        for (int i = 0; i < pizzaOven.Length && i < ovenRedLight.Length; i++)
        {
            bool busy = pizzaOven[i].GetComponent<PizzaOven>() != null && !pizzaOven[i].GetComponent<PizzaOven>().IsEmpty;
            ovenRedLight[i].SetActive(busy);
            ovenGreenLight[i].SetActive(!busy);
        }
    }

    /// <summary>
    /// Waits until every waffle of the mission is on the table, then checks the missions.
    /// </summary>
    IEnumerator CheckTimeForWafflePuttingOnTheTable()
    {
        bool allOnTable = false;
        while (!allOnTable)
        {
            yield return new WaitForSeconds(1f);
            allOnTable = waffleForCheckMission.Length > 0;
            for (int i = 0; i < waffleForCheckMission.Length; i++)
            {
                if (!waffleForCheckMission[i].activeSelf) allOnTable = false;
            }
        }
        MissionSystemManager.instance.CheckMissions();
    }
}
