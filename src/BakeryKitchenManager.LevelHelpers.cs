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
        KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
        KitchenShared.ResetPlates(slab);
        KitchenShared.HideCustomers();
    }

    /// <summary>
    /// True when no dish or ingredient is left on the plates and pans at the end of the level.
    /// </summary>
    public bool CheckForDishRemainAtLevelEnd()
    {
        return KitchenShared.NoDishLeftOnPlates(slab);
    }

    /// <summary>
    /// Unlocks the bakery's items up to this level (CustSupport's bakery unlocks set the flags
    /// StartGameplay reads and count each item once), then lays out what they open: the cake bases
    /// at their upgrade level, the waffle batter and its plates, and the cake ovens (appliance 2's
    /// capacity).
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingBakery(Global.cityID, levelNo);

        squareCakeBase[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].SetActive(true);
        if (Global.BakeryRoundCakeBaseUnlocked != 0)
        {
            roundCakeBase[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].SetActive(true);
        }
        if (Global.isBakeryWaffleUnlocked)
        {
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            for (int i = 0; i < appetizerPlates.Length; i++)
            {
                appetizerPlates[i].SetActive(true);
            }
        }

        ApplianceUpgrade ovens = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        for (int i = 0; i < ovens.capacity[ovens.upgradeLevel] && i < pizzaOven.Length; i++)
        {
            pizzaOven[i].GetComponent<BoxCollider>().enabled = true;
            pizzaOven[i].Find("Locked").gameObject.SetActive(false);
        }
    }

    public void StartPreparingMainBeverage()
    {
        KitchenShared.StartPreparingMainBeverage();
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
