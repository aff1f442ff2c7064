using UnityEngine;

public partial class AlpineKitchenManager : MonoBehaviour
{
    public static float[] increaseWaitingTime = new float[3] { 0, 10, 15 };

    // Sprite names of the city's atlas (Game.spriteDict) that InGameState loads the sprites by.
    public static string[] blackForestCakeSpriteName;
    public static string[] blackForestDeliverySpriteName;
    public static string[] cheeseDeliverySpriteName;
    public static string[] cheeseSpriteName;
    public static string[] chocolateFondueDeliverySpriteName;
    public static string[] currySauceDeliverySpriteName;
    public static string[] currySauceOnTraySpriteName;
    public static string[] currySauceSpriteName;
    public static string fonduePlateSpriteName;
    public static string[] fondueSpriteName;
    public static string[] fryingPanSpritesName;
    public static string[] ketchupDeliverySpriteName;
    public static string[] ketchupOnTraySpriteName;
    public static string[] ketchupSpriteName;
    public static string[] mustardSauceDeliverySpriteName;
    public static string[] mustardSauceOnTraySpriteName;
    public static string[] mustardSpriteName;
    public static string[] plateSpritesName;
    public static string[] plateStackSpriteName;
    public static string[] potatoDeliverySpritesName;
    public static string potatoSkinsPlateSpriteName;
    public static string[] potatoSkinsSpriteName;
    public static string[] pretzelBunBottomDeliverySpriteName;
    public static string[] pretzelBunBottomSpriteName;
    public static string[] pretzelBunTopDeliverySpriteName;
    public static string[] pretzelBunTopSpriteName;
    public static string[] rostiDeliverySpriteName;
    public static string[] rostiPanSpriteName;
    public static string[] rostiPanSpritesName;
    public static string[] rostiSpriteName;
    public static string[] sauerkrautDeliverySpriteName;
    public static string[] sauerkrautSpoonDeliverySpriteName;
    public static string[] sauerkrautSpriteName;
    public static string[] sausageMakerSpriteName;
    public static string[] sausagePanSpriteName;
    public static string[] sausageRawSpriteName;
    public static string[] sausageSpriteName;
    public static string[] schorleSpriteName;
    public static string[] susageDeliverySpriteName;
    public static string[] tableTopSpriteName;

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
    /// Unlocks the city's items this level reaches, each once (the schorle, the fondue, the black
    /// forest cake, mustard, sauerkraut, rosti, cheese and curry sauce, as
    /// CustSupport.CheckForItemUnlockingAlpineStreet sets their flags), which StartGameplay lays out.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        CustSupport.CheckForItemUnlockingAlpineStreet(Global.cityID, levelNo);
    }

    /// <summary>
    /// The plates take the sprite of the plate appliance's upgrade level (the other items are set
    /// up by StartGameplay and the upgrade screen).
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
        KitchenShared.ChangePlateSpriteAccordingToUpgradeLevel((int)PlateUpgradeType.AlpinePlates, slab, plateSprites);
    }

    public static int targetSausageMaker;

    /// <summary>
    /// The pans' induction lights: red while a pan cooks, green while all of them are free.
    /// </summary>
    void SwitchInductionLight()
    {
        bool busy = false;
        for (int i = 0; i < fryingPan.Length; i++)
        {
            if (fryingPan[i].GetComponent<FryingPanDetails>() != null && !fryingPan[i].GetComponent<FryingPanDetails>().IsEmpty) busy = true;
        }
        redLightForBratwusrtPan.SetActive(busy);
        greenLightForBratwusrtPan.SetActive(!busy);
        busy = false;
        for (int i = 0; i < rostiPan.Length; i++)
        {
            if (rostiPan[i].GetComponent<FryingPanDetails>() != null && !rostiPan[i].GetComponent<FryingPanDetails>().IsEmpty) busy = true;
        }
        redLightForRostiPan.SetActive(busy);
        greenLightForRostiPan.SetActive(!busy);
    }

    void CheckServe3PotSIn5Seconds()
    {
        // Three or more potato skins platters within five seconds of the first one.
        if (currentServePotSIn5Seconds >= 3)
        {
            MissionSystemManager.instance.Serve3PotSIn5Seconds();
        }
        currentServePotSIn5Seconds = 0;
    }

    void CheckNoOfCustomerServedIn7Secs()
    {
        MissionSystemManager.instance.Serve4ClientsIn7SecondsInAlpine();
    }
}
