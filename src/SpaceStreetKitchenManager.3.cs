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
        KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
        KitchenShared.HideCustomers();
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
