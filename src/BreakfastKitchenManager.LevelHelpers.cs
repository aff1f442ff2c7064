using System.Collections;
using UnityEngine;

public partial class BreakfastKitchenManager : MonoBehaviour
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
    /// Unlocks the items of this level (pancake, bacon, sausage, baked beans, danish pastry; each
    /// counted once), which StartGameplay lays out; an unlocked pancake maker shows its batter and
    /// plates.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingBreakfast(Global.cityID, levelNo);
        if (Global.PancakeUnlocked != 0)
        {
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            for (int i = 0; i < appetizerPlates.Length; i++)
            {
                appetizerPlates[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    public void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        KitchenShared.ChangePlateSpriteAccordingToUpgradeLevel(0, slab, plateSprites);
    }

    /// <summary>
    /// Watches the egg pans while the level runs: once they have all stayed empty for six seconds
    /// in a row, the flag is set (the level result checks the mission).
    /// </summary>
    IEnumerator CheckEmptyEggPan()
    {
        float emptyTime = 0;
        while (!Global.isBreakfastEggPanEmptyFor6Sec)
        {
            yield return new WaitForSeconds(1f);
            bool busy = false;
            for (int i = 0; i < fryingPan.Length; i++)
            {
                if (fryingPan[i].gameObject.activeSelf && fryingPan[i].childCount > 0 && fryingPan[i].GetChild(0).gameObject.activeSelf) busy = true;
            }
            emptyTime = busy ? 0 : emptyTime + 1f;
            if (emptyTime >= 6f)
            {
                Global.isBreakfastEggPanEmptyFor6Sec = true;
            }
        }
    }

    void CheckNoOfBreakfastServe2EggIn3Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBreakfastServe2EggIn3Seconds();
    }

    void CheckNoOfBreakfastServe4SausageIn6Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBreakfastServe4SausageIn6Seconds();
    }

    void CheckNoOfBreakfastCustomerServeIn1Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBreakfastCustomerServeIn1Seconds();
    }

    void CheckNoOfBreakfastServe2JuiceIn2Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBreakfastServe2JuiceIn2Seconds();
    }

    void CheckNoOfBreakfastServe2PancakeIn7Seconds()
    {
        MissionSystemManager.instance.CheckNoOfBreakfastServe2PancakeIn7Seconds();
    }
}
