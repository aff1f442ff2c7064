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
    /// Counts the city's ingredients, products and appliances that unlock up to this level, each
    /// once (the highest level counted is kept per city).
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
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
