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
    /// Unlocks the city's items up to this level (CustSupport's tapas unlocks set the flags
    /// StartGameplay reads), and counts its ingredients, products and appliances that unlock up to
    /// it, each once (the highest level counted is kept per city).
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingTapasStreet(Global.cityID, levelNo);
        Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        KitchenShared.ChangePlateSpriteAccordingToUpgradeLevel(3, slab, plateSprites);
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
