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
        KitchenShared.ChangePlateSpriteAccordingToUpgradeLevel(2, slab, plateSprites);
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
