/*
 * Runs the waffle machine: upgrade-level sprites, the cook cycle, and the stack of cooked waffles
 * players drag away. StartNow moves the tutorial along. When canStartWaffle and
 * WaffleKitchenManager.startWafflemaker are both true, it closes the lid and runs PrepareWaffle.
 * That coroutine cooks for the level's preparation time, fills capacity slots with ingredient ID
 * 57 data, and reopens the lid. Reset empties a taken slot and makes the one below it draggable.
 * Upgrade data comes from UpgradeManager for Global.cityID (appliance index 1, ingredient index
 * 0), and every level-indexed array must cover each upgrade level.
 */
using UnityEngine;
using System.Collections; 

public class WaffleMaker : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake or found lazily by the instance getter.
    /// </summary>
    private static WaffleMaker _instance;

    public GameObject wafflemachineBase;
    public GameObject wafflemachineOpenClose;

    public Sprite[] waffleOpenSprite;
    public Sprite[] waffleCloseSprite;
    public Sprite[] waffleBaseSprite;
    public Sprite[] wafflesOverSlabSprite;
    public Sprite[] wafflesOverM_PlateSprite;

    public GameObject waffles;

    /// <summary>
    /// Name tables with four entries each; sprites at runtime come from the Sprite array fields
    /// above.
    /// </summary>
    public static string[] waffleOpenSpriteName = {
        "WaffleMakerLid_0_Open","WaffleMakerLid_1_Open","WaffleMakerLid_2_Open","WaffleMakerLid_3_Open"
    };
    public static string[] waffleCloseSpriteName = {
        "WaffleMakerLid_0_Close","WaffleMakerLid_1_Close","WaffleMakerLid_2_Close","WaffleMakerLid_3_Close"
    };
    public static string[] waffleBaseSpriteName = {
        "WaffleMaker_0","WaffleMaker_1","WaffleMaker_2","WaffleMaker_3"
    };
    public static string[] wafflesOverSlabSpriteName = {
        "WaffleOnSlab_0","WaffleOnSlab_1","WaffleOnSlab_2","WaffleOnSlab_3"
    };
    public static string[] cwafflesOverM_PlateSpriteName = {
        "WaffleOnMachineandPlate_0","WaffleOnMachineandPlate_1","WaffleOnMachineandPlate_2","WaffleOnMachineandPlate_3"
    };

    /// <summary>
    /// Cooked waffle slots; the array must be at least as long as the largest capacity, since
    /// PrepareWaffle indexes up to capacity - 1.
    /// </summary>
    public GameObject[] waffleStack;
    public GameObject wafflestackParent;
    public ParticleSystem fryerParticle;
    public GameObject waffleRedLight;
    public GameObject waffleGreenLight;
    public ParticleSystem readyParticle;
    public AppetizerApplianceLightPos[] waffleLightPos;

    /// <summary>
    /// False while PrepareWaffle runs, so a second tap cannot start an overlapping cycle.
    /// </summary>
    private bool canStartWaffle = true;

    #region Singleton implementation
    /// <summary>
    /// Gets an instance of this singleton.
    /// </summary>
    public static WaffleMaker instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<WaffleMaker>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        // Sprites and hidden slots are set up first; the idle green light is then shown and the
        // collider sized for the current level.
        ChangeSpriteAccordingToUpgrade();

        waffleRedLight.SetActive(false);
        waffleGreenLight.SetActive(true);

        ResizeWaffleMakerCollider(UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel);
    }

    /// <summary>
    /// Level 1 gets a wider box (x size 2.38 with center x -0.27). Every other level, including 0,
    /// uses 1.93 with center x -0.17. A BoxCollider on this object is required.
    /// </summary>
    public void ResizeWaffleMakerCollider(int upgradelevel)
    {
         if (upgradelevel == 1)
        {
            GetComponent<BoxCollider>().center = new Vector3(-0.27f, 0.21f, -0.43f);
            GetComponent<BoxCollider>().size = new Vector3(2.38f, 1.76f, 0.93f);
        }
        else
        {
            GetComponent<BoxCollider>().center = new Vector3(-0.17f, 0.17f, -0.43f);
            GetComponent<BoxCollider>().size = new Vector3(1.93f, 1.76f, 0.93f);
        }
    }

    public void StartNow()
    {

        // A tap during either tutorial flow swaps its tap step for the matching wait step, before
        // the cook check below.
        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnWaffleMaker &&
               OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.TapOnWaffleMaker);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WaitForWaffleToCook);
        }
        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.PrepareSomeWaffle_Level15 &&
               OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.PrepareSomeWaffle_Level15);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.WaitWaffleForCooking_Level15);
        }

        int capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
        if (canStartWaffle && WaffleKitchenManager.startWafflemaker)
        {
            // The start flag is consumed at once, so one request yields exactly one cook cycle.
            WaffleKitchenManager.startWafflemaker = false;
            int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel;

            SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_CLOSE);
            wafflemachineOpenClose.GetComponent<SpriteRenderer>().sprite =
                waffleCloseSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

            StartCoroutine(PrepareWaffle());
        }
    }

    /// <summary>
    /// Base and lid sprites follow the appliance level, and slot sprites follow ingredient 0's
    /// level. Every slot is hidden, made unclickable and zeroed in price and XP, which clears any
    /// waffles left from before.
    /// </summary>
    public void ChangeSpriteAccordingToUpgrade()
    {
        wafflemachineBase.GetComponent<SpriteRenderer>().sprite =
            waffleBaseSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
        wafflemachineOpenClose.GetComponent<SpriteRenderer>().sprite =
            waffleOpenSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

        for (int loop = 0; loop < waffleStack.Length; loop++)
        {
            waffleStack[loop].GetComponent<SpriteRenderer>().sprite =
                wafflesOverM_PlateSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];
            waffleStack[loop].GetComponent<BoxCollider>().enabled = false;
            waffleStack[loop].SetActive(false);

            waffleStack[loop].GetComponent<IngredientDetails>().price = 0;
            waffleStack[loop].GetComponent<IngredientDetails>().XP = 0;
        }
    }

    /// <summary>
    /// Red shows while the fryer particle object is active, green otherwise. Both lights are then
    /// moved to the anchors in waffleLightPos for the current level.
    /// </summary>
    void SetFryerOnOffLight()
    {
        bool fryerIsOn = false;
        if (fryerParticle.gameObject.activeSelf)
        {
            fryerIsOn = true;
        }

        if (fryerIsOn)
        {
            waffleRedLight.SetActive(true);
            waffleGreenLight.SetActive(false);
        }
        else
        {
            waffleRedLight.SetActive(false);
            waffleGreenLight.SetActive(true);
        }
        int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel;
        waffleRedLight.transform.localPosition = Vector3.zero;
        waffleGreenLight.transform.localPosition = Vector3.zero;

        waffleRedLight.transform.localPosition = waffleLightPos[level].redLight.transform.localPosition;
        waffleRedLight.transform.localRotation = waffleLightPos[level].redLight.transform.localRotation;
        waffleGreenLight.transform.localPosition = waffleLightPos[level].greenLight.transform.localPosition;
        waffleGreenLight.transform.localRotation = waffleLightPos[level].greenLight.transform.localRotation;
    }

    /// <summary>
    /// Lets the ready burst play for one second before stopping and hiding it.
    /// </summary>
    IEnumerator StopReadyParticle()
    {
        yield return new WaitForSeconds(1f);
        readyParticle.Stop();
        readyParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Example trace: with capacity 3 and preprationTime 5, counters rise by 3 after 5 s. After
    /// 0.35 s more the fryer stops, the lid opens, and slots 0 to 2 are filled.
    /// </summary>
    IEnumerator PrepareWaffle()
    {
        canStartWaffle = false;

        fryerParticle.gameObject.SetActive(true);
       
        fryerParticle.Play();
        SetFryerOnOffLight();
        int capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

        // Sounds play only in the in-game state, while cooking itself continues in any state.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_WAFFLE_COOK);
        }
        float fryTime = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].preprationTime[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

        yield return new WaitForSeconds(fryTime);

        // The first batch while the counter is 0 schedules the mission check 3 seconds later; each
        // batch then adds its full capacity.
        if (Global.noOfWaffleMade3In7Seconds == 0)
        {
            Invoke("CheckMake3WafflesIn7Seconds", 3f);
        }

        Global.noOfWaffleMade3In7Seconds += capacity;
        Global.NoOfWafflesMade += capacity;

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
        }
        
        yield return new WaitForSeconds(0.35f);
        fryerParticle.Stop();
        fryerParticle.gameObject.SetActive(false);
        SetFryerOnOffLight();

        // readyParticle is null-checked, unlike fryerParticle, so it may be left unassigned.
        if (readyParticle != null)
        {
            readyParticle.gameObject.SetActive(true);
            readyParticle.Play();
            StartCoroutine(StopReadyParticle());
        }

        wafflemachineOpenClose.GetComponent<SpriteRenderer>().sprite =
            waffleOpenSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

        int ingradietID = 57;
        int ingredientPrice = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].price[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];

        for (int loop = 0; loop < capacity; loop++)
        {
            waffleStack[loop].SetActive(true);
            waffleStack[loop].GetComponent<SpriteRenderer>().enabled = true;
            waffleStack[loop].GetComponent<SpriteRenderer>().sprite =
                wafflesOverM_PlateSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];
            // set details
            waffleStack[loop].GetComponent<IngredientDetails>().ID = ingradietID;
            waffleStack[loop].GetComponent<IngredientDetails>().price = ingredientPrice;
            waffleStack[loop].GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[ingradietID];

            // Only the top slot gets a collider, so waffles are taken from the top down; Reset
            // re-enables the next one.
            if (loop == capacity - 1)
            {
                waffleStack[loop].GetComponent<BoxCollider>().enabled = true;
            }
        }

        // Cleared only after the slots are filled, so StartNow cannot begin a new cycle mid-cook.
        canStartWaffle = true;

        // When cooking ends, the tutorial advances from the wait step to its drag step.
        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitForWaffleToCook &&
               OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WaitForWaffleToCook);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleToTable);
        }
        else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitWaffleForCooking_Level15 &&
               OnBoarding.instance.onBoardingPlaying)
        {
            OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WaitWaffleForCooking_Level15);
            OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.DragWaffleOnTable_Level15);
        }
    }

    /// <summary>
    /// Finds the slot from the first of "0", "1" or "2" found in the name, checked in that order.
    /// "Waffle12" has no "0" but contains "1", so it maps to slot 1; a name with none of them maps
    /// to slot 0. The slot is then cleared, and startWafflemaker is set to false.
    /// </summary>
    public void Reset(string selectedObjectName)
    {
        int level = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel;
        int ingradietID = 57;
        int ingredientPrice = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].price[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];
        int index = 0;

        int capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];

        if (UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1] != null)
        {
            if (selectedObjectName.Contains("0"))
            {
                index = 0;
            }
            else if (selectedObjectName.Contains("1"))
            {
                index = 1;
            }
            else if (selectedObjectName.Contains("2"))
            {
                index = 2;
            }
        }
        waffleStack[index].GetComponent<SpriteRenderer>().sprite = null;
        waffleStack[index].GetComponent<BoxCollider>().enabled = false;
        waffleStack[index].SetActive(false);
        WaffleKitchenManager.startWafflemaker = false;

        waffleStack[index].GetComponent<IngredientDetails>().price = 0;
        waffleStack[index].GetComponent<IngredientDetails>().XP = 0;

        // Removing slot 0 re-enables nothing. For a higher slot, the one below is refilled with ID
        // 57, the current price and XP, and a collider, so it becomes the next draggable waffle.
        if (index > 0)
        {
            waffleStack[index - 1].SetActive(true);
            waffleStack[index - 1].GetComponent<SpriteRenderer>().enabled = true;
            waffleStack[index - 1].GetComponent<IngredientDetails>().ID = ingradietID;
            waffleStack[index - 1].GetComponent<IngredientDetails>().price = ingredientPrice;
            waffleStack[index - 1].GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[ingradietID];
            waffleStack[index - 1].GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// Called by name through Invoke in PrepareWaffle, so renaming it breaks that call silently.
    /// </summary>
    private void CheckMake3WafflesIn7Seconds()
    {
        MissionSystemManager.instance.Make3WafflesIn7Seconds();
    }
}
