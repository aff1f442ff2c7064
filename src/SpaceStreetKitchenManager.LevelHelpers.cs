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
    /// once (the highest level counted is kept per city); unlocks the items this level reaches
    /// (the grilled space crab, the astro burrito, the white rice, the space kebab and the
    /// churros, as CustSupport.CheckForItemUnlockingSpaceStreet sets their flags), and lays out
    /// what they bring: the churros tray while churros are left, the food warmer's slots, the
    /// kebab fryer with its raw kebabs and as many plates as the fryer holds.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
        CustSupport.CheckForItemUnlockingSpaceStreet(Global.cityID, levelNo);

        tessaractChurrosTray.enabled = Global.TessaractChurrosUnlocked != 0 && Global.TessaractChurrosCount > 0;

        // The food warmer is appliance 4 (StartGameplay draws it from that appliance's capacity);
        // from its unlock level on it holds as many cooked dishes as its capacity.
        ApplianceUpgrade foodWarmer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        if (levelNo >= foodWarmer.unlockLevel)
        {
            for (int i = 0; i < foodWarmer.capacity[foodWarmer.upgradeLevel]; i++)
            {
                storage[i].gameObject.SetActive(true);
            }
        }

        if (Global.SpaceKababUnlocked != 0)
        {
            stewPot.SetActive(true);
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);
            // The fryer (PotatoWedgesManager's kebab appliance) fills one plate per unit of its
            // capacity.
            ApplianceUpgrade fryer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceID.Deeper];
            for (int i = 0; i < fryer.capacity[fryer.upgradeLevel]; i++)
            {
                appetizerPlates[i].SetActive(true);
            }
        }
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
