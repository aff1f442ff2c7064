using UnityEngine;

public partial class AsianKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    // Sprite names of the city's atlas (Game.spriteDict) that InGameState loads the sprites by.
    public static string[] bokchoySpritesName;
    public static string[] dumplingDelivarySpriteName;
    public static string[] fishSpritesName;
    public static string[] fryingPanSpritesName;
    public static string[] greenTeaDeliverySpriteName;
    public static string[] noodlesSpritesName;
    public static string[] plateSpritesName;
    public static string[] puddingDeliverySpriteName;
    public static string[] puddingSpriteName;
    public static string shadowName;
    public static string[] soygravySpritesName;
    public static string[] steakSpritesName;
    public static string[] teaPotSpritesName;
    public static string[] tofuSpritesName;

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
    /// Unlocks the city's items this level reaches, each once (fish, steak, soy gravy, the dumpling
    /// and the pudding, as CustSupport.CheckForItemUnlockingAsian sets their flags), and lays out
    /// what they bring: the pudding tray while puddings are left, the food warmer's slots, the
    /// dumpling steamer with its raw dumplings and as many vessels as the steamer holds.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingAsian(Global.cityID, levelNo);

        puddingTray.enabled = Global.AsianPuddingUnlocked != 0 && Global.AsianPuddingCount > 0;

        // The food warmer is appliance 6, the one after the six ApplianceType names; from its unlock
        // level on it holds as many cooked dishes as its capacity.
        ApplianceUpgrade foodWarmer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
        if (levelNo >= foodWarmer.unlockLevel)
        {
            for (int i = 0; i < foodWarmer.capacity[foodWarmer.upgradeLevel]; i++)
            {
                storage[i].gameObject.SetActive(true);
            }
        }

        if (Global.DumplingUnlocked != 0)
        {
            stewPot.SetActive(true);
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            // The steamer (PotatoWedgesManager's dumpling appliance) fills one vessel per unit of
            // its capacity.
            ApplianceUpgrade steamer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.MTriller];
            for (int i = 0; i < steamer.capacity[steamer.upgradeLevel]; i++)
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
    public void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        KitchenShared.ChangePlateSpriteAccordingToUpgradeLevel((int)ApplianceType.Plate, slab, plateSprites);
    }

    void CheckNoOfTofuServedIn7Seconds()
    {
        MissionSystemManager.instance.CheckNoOfTofuServedIn7Seconds();
    }

    void CheckNoOfGreenTeaServedIn8Seconds()
    {
        MissionSystemManager.instance.CheckNoOfGreenTeaServedIn8Seconds();
    }

    void CheckNoOfPuddingServedIn2Seconds()
    {
        MissionSystemManager.instance.CheckNoOfPuddingServedIn2Seconds();
    }
}
