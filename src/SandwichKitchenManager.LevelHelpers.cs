using UnityEngine;

public partial class SandwichKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    // Sprite names of the city's atlas (Game.spriteDict) that InGameState loads the sprites by.
    public static string[] avocadoSpritesBurntName;
    public static string[] avocadoSpritesCookedName;
    public static string[] avocadoSpritesName;
    public static string basePlateSpriteName;
    public static string[] breadSpritesBurntName;
    public static string[] breadSpritesCookedName;
    public static string[] breadSpritesName;
    public static string[] cheeseSpritesBurntName;
    public static string[] cheeseSpritesCookedName;
    public static string[] cheeseSpritesName;
    public static string colaCupShadowname;
    public static string[] colaDeliverySpriteName;
    public static string[] cookiesDeliverySpriteName;
    public static string[] downBreadSpritesBurntName;
    public static string[] downBreadSpritesCookedName;
    public static string[] downBreadSpritesName;
    public static string[] grillSpritesName;
    public static string[] hamSpritesBurntName;
    public static string[] hamSpritesCookedName;
    public static string[] hamSpritesName;
    public static string[] lettuceSpritesBurntName;
    public static string[] lettuceSpritesCookedName;
    public static string[] lettuceSpritesName;
    public static string[] onionSpritesBurntName;
    public static string[] onionSpritesCookedName;
    public static string[] onionSpritesName;
    public static string[] soupDeliverySpriteName;
    public static string[] tomatoSpritesBurntName;
    public static string[] tomatoSpritesCookedName;
    public static string[] tomatoSpritesName;

    public void EnableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    public void DisableDustBinCollider()
    {
        dustbin.GetComponent<BoxCollider>().enabled = false;
    }

    void ResetCustomerOrderScale()
    {
        KitchenShared.ResetCustomerOrderScale(deliveryItemOrignalScale);
    }

    private void CheckAllCoinsCollected()
    {
        KitchenShared.CheckAllCoinsCollected(this);
    }

    /// <summary>
    /// Clears the level: the selection, the dishes on the plates and pans, and the customers.
    /// </summary>
    public void ResetProgress()
    {
        KitchenShared.ResetProgress(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, fryingPan);
    }

    /// <summary>
    /// Unlocks the sandwich street's items up to this level (CustSupport's sandwich unlocks set the
    /// flags StartGameplay reads and count each item once), then lays out what they open: the soup
    /// pot with its raw soup at the soup's upgrade level and its bowls' plates.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingSandwich(Global.cityID, levelNo);

        if (Global.SoupUnlocked != 0)
        {
            soupPot.SetActive(true);
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            for (int i = 0; i < appetizerPlates.Length; i++)
            {
                appetizerPlates[i].SetActive(true);
            }
        }
    }

    public void StartPreparingMainBeverage()
    {
        KitchenShared.StartPreparingMainBeverage();
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
    }

    void ChecknoOfSandwichIn3Seconds()
    {
        MissionSystemManager.instance.Serve4SandwichIn3Seconds();
    }

    void CheckNoOfCustomerServedIn3Secs()
    {
        CustomAchievementsManager.instance.CheckCustomerServedIn3Sec();
    }
}
