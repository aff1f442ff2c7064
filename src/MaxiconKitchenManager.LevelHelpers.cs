using UnityEngine;

public partial class MaxiconKitchenManager : MonoBehaviour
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

    /// <summary>
    /// True when no dish or ingredient is left on the plates and pans at the end of the level.
    /// </summary>
    public bool CheckForDishRemainAtLevelEnd()
    {
        return KitchenShared.NoDishLeftOnPlates(slab) && KitchenShared.NoDishLeftInPans(fryingPan);
    }

    public void DestroySelected()
    {
        KitchenShared.DestroySelected(ref selectedObject, ref scaleX, ref scaleY, ref doScale, slab, platesOrignalScale);
    }

    void CheckNoOfQuesadillServedIn4Seconds()
    {
        MissionSystemManager.instance.ChecknoOfQuesadillaServedIn4Seconds();
    }

    void CheckNoOfQuesadillServedIn10Seconds()
    {
        MissionSystemManager.instance.ChecknoOfQuesadillaServedIn10Seconds();
    }

    void CheckNoOfChimichangaServedIn6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfChimichangaServedIn6Seconds();
    }

    void CheckNoOfSmoothiesServedIn7Seconds()
    {
        MissionSystemManager.instance.CheckNoOfSmoothiesServedIn7Seconds();
    }

    void CheckNoOfCustomerServedIn3Secs()
    {
        CustomAchievementsManager.instance.CheckCustomerServedIn3Sec();
    }
}
