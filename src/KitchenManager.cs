/*
 * Sets up the kitchen scene and settles items the player drops. Awake applies level-based unlocks
 * through CheckForItemUnlocking, then Start runs StartGameplay, which reads those Global unlock
 * flags and the per-city upgrade data to open slabs, frying pans or the auto cooker, drink
 * dispensers and topping chunks. All upgrade data comes from UpgradeManager arrays indexed by
 * Global.cityID, and each upgrade level chooses which sprite or object variant is shown. Per-frame
 * work arrives through MenuSystem.OnUpdate rather than Unity's Update. resetSelected handles a
 * drop: it either releases a pan or plate item to move back, or destroys a product a plate has
 * taken, and it advances onboarding messages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MiniJSON;


public partial class KitchenManager : MonoBehaviour
{
    
    Transform customerScaledObj;
    public Vector2[] ingredient1_posOnFoodWarmer;
    public ScaleCustomers[] scaleCustomers;
    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    Transform scaledPlatformPlate;
    /// <summary>
    /// Backing field for instance. Awake claims it for the first KitchenManager to wake, and the
    /// instance getter fills it by scene search while it is still null.
    /// </summary>
    static KitchenManager _instance;
    public Transform targetPosForCollectable;
    public InputType inputType;
    public GameObject pauseBtn;
	public Text scoreDeduction;
	public Animator scoreDeductionAnimator;
    public GameObject resultScreen;
    public GameObject selectedObject;
    public GameObject itemSelected;
    public GameObject dustbin;
	public Transform[] storage;
	public GameObject[] storageParticle;
	public Sprite[] foodWarmerSprites;
	public SpriteRenderer foodWarmerSpriteRendrer;

	float maxScaledSizeOfDeliveryItem = 0.15f;
    public float[] deliveryItemOrignalScale;
    public SandwichCheeseChunk[] sandwichCheeseChunk;

    public SandwichLettuceChunk[] sandwichLettuceChunk;

    public PastaBasilChunk[] pastaBasilChunk;

    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    public GameObject[] slabLock;
    public GameObject[] appetizerPlates;
    public Transform[] fryingPan;
    public Transform fryingPanParentObj;
    public GameObject[] ingredientSauce;
    public GameObject autoCooker;

    //Product Raws
    public GameObject[] appetizerRaw;
	public GameObject[] sandwichCheese;
	public GameObject[] sandwichLettuce;
	public GameObject[] whitePastaBasil;

	public GameObject lemonTeaDispenser;
	public GameObject peachTeaDispenser;

	//Ingredient Raws
	public GameObject[] ingredients0;
	public GameObject[] ingredients1_Raw;
	public GameObject[] ingredients2;
	public GameObject[] ingredients3;
	public GameObject[] ingredients4;
	public GameObject[] ingredients5_Raw;
	public GameObject[] ingredients6;

    // Delivery Items
    public Sprite[] coffeeDeliverySprite;
    public Sprite[] cheeseCakeDeliverySprite;

	// Pasta After Cook
    public Sprite[] redSauceBoiledPasta;
    public Sprite[] redSauce;
    public Sprite[] cheese;
    public Sprite[] olive;

    public Sprite[] whiteSauceBoiledPasta;
    public Sprite[] whiteSauce;
    public Sprite[] tomato;

    //Pan
    public Sprite[] redSaucePan;
    public Sprite[] whiteSaucePan;

    //Red Sauce
    public Sprite[] redSauceRaw;
    public Sprite[] redSauceCooked;
    public Sprite[] redSauceBurnt;

    //White Sauce
    public Sprite[] whiteSauceRaw;
    public Sprite[] whiteSauceCooked;
    public Sprite[] whiteSauceBurnt;

    public GameObject refillSpecialItem2;

    Vector3 itemPos = new Vector3(0, 0, 0);
    Vector3 mousePositionPressed;
    Vector3 mousePositionMoved;
    Vector3 mousePositionMoved1;
    float scaleOnDrag = 1.15f;
    /// <summary>
    /// Uniform x/y scale that resetSelected writes back to every slab after a drop, keeping each
    /// slab's own z.
    /// </summary>
    float platesOrignalScale = 1.25f;
    float scaleOffset = 20;
    /// <summary>
    /// The value 50 holds only until StartGameplay replaces it with a share of the screen height.
    /// </summary>
    float offsetY = 50;
    float scaleX, scaleY;

    public bool isItemSelected;
    bool moved;
    /// <summary>
    /// Gate for KitchenManagerUpdate. It is cleared on the first enlargement, so a selected object
    /// is scaled once, not every frame, until the flag is set true again.
    /// </summary>
    bool doScale = true;
    bool matched = false;
    bool canMatchWithCustomers;
    /// <summary>
    /// Maps a selection of ingredient IDs to a product ID. Each key lists the IDs in ascending
    /// order, each ID followed by a comma. For example, IDs 0, 1 and 2 give "0,1,2," and product 4.
    /// IDs 0 to 3 belong to the red sauce slab items and IDs 4 to 6 to the white sauce slab items.
    /// Every key starts with 0 or 4, so a selection without its base ingredient has no entry.
    /// </summary>
    public IDictionary<string, int> productIDsDictionary = new Dictionary<string, int>(){ 
																						{ "0,", 0 },
																						{ "0,1,", 1 },
																						{ "0,2,", 2 },
																						{ "0,3,", 3 },
																						{ "0,1,2,", 4 },
																						{ "0,1,3,", 5 },
																						{ "0,2,3,", 6 },
																						{ "0,1,2,3,", 7 },
																						{ "4,", 8 },
																						{ "4,5,", 9 },
																						{ "4,6,", 10 },
																						{ "4,5,6,", 11 }
																						}; 

    public RaycastHit hit1 = new RaycastHit();

    [HideInInspector]
    public bool isWhiteSauceOnBoardingPart1Done;

    bool isRefillButtonPressed;
    /// <summary>
    /// Works together with ProductManager.added. When both are true in resetSelected, the dropped
    /// item is destroyed and both flags are cleared. Otherwise the item is sent back through
    /// shouldMove.
    /// </summary>
    bool checkWithPlate;

    Vector2 destinationPos = Vector2.zero;
    bool wrongDelivery = true;
    /// <summary>
    /// resetSelected sets this true for every pan drop and for any drop that a plate did not take.
    /// </summary>
    public bool shouldMove;
    public bool shouldEnable;

    void Awake()
    {
        // Only the first manager to wake takes the singleton slot. A later one keeps running but
        // is not returned by instance.
        if (_instance == null)
            _instance = this;
        // Unlocks are worked out here, in Awake, so the Global flags they set are ready before
        // Start calls StartGameplay, which reads them.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
          
        }
        // The auto cooker and the frying pans are alternatives. With the auto cooker on, the pan
        // parent and every sauce source are hidden. Otherwise only the pan parent is shown, and
        // StartGameplay later turns on the individual pans up to their capacity.
        if (Global.isAutoCookerEnabledForPasta)
        {
            fryingPanParentObj.gameObject.SetActive(false);
            for (int i = 0; i < ingredientSauce.Length; i++)
            {
                ingredientSauce[i].SetActive(false);
            }
            autoCooker.SetActive(true);
        }
        else
        {
            fryingPanParentObj.gameObject.SetActive(true);
        }
        Global.isTapped = false;
    }

    #region MenuSystem ------
    /// <summary>
    /// Per-frame logic runs only while this component is enabled, because it is hooked to
    /// MenuSystem's update event. OnDisable unhooks it, so the event never calls into a disabled
    /// manager.
    /// </summary>
    void OnEnable()
    {
        MenuSystem.OnUpdate += KitchenManagerUpdate;
    }

    void OnDisable()
    {
        MenuSystem.OnUpdate -= KitchenManagerUpdate;
    }
    #endregion------

    void Start()
    {
        // The HUD is set up on every Start. Gameplay setup runs only in the in-game state, which
        // is the same condition Awake uses before running the unlock checks.
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
    }
/// <summary>
/// Lazy accessor: it returns the cached manager, or finds one in the scene and caches it. It
/// returns null if the scene has none.
/// </summary>
public static KitchenManager instance
{
    get
    {
        if (_instance == null)
            _instance = FindObjectOfType<KitchenManager>();
        return _instance;
    }
}

    #region StartGameplay(...)

    /// <summary>
    /// Configures the kitchen from upgrade levels. Each capacity value, read at the current upgrade
    /// level, is the index up to which slabs, pans, dispensers or storage slots are switched on.
    /// </summary>
    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();

        int slabUnlocked;
        // Appliance upgrade 0 gives the number of red sauce slabs. For example, a capacity of 2
        // unlocks slab[0] and slab[1]: their tint goes to opaque white and their lock overlay is
        // hidden.
        ApplianceUpgrade currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        slabUnlocked = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
        for (int i = 0; i < slabUnlocked; i++)
        {
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);

            //Update Slab's Pasta Raw as per upgardation
            int upgradeLevel = 0;
            // Goes through the ingredient objects under each slab's "Item" child and swaps each
            // sprite for the variant of its ingredient ID.
            for (int j = 0; j < slab[i].Find("Item").childCount; j++)
            {
                switch (slab[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID)
                {
                    case 0:
                        // upgradeLevel is set only by an ID 0 child. A following ID 1 child reuses
                        // that value, so its sauce sprite follows the pasta's upgrade level, or
                        // index 0 if no ID 0 child came before it in this slab.
                        upgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
                        slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = redSauceBoiledPasta[upgradeLevel];
                        break;
                    case 1:
                        slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = redSauce[upgradeLevel];
                        break;
                    case 2:
                        // Cheese and olive toppings always use their first sprite, whatever the
                        // upgrade level.
                        slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = cheese[0];
                        break;
                    case 3:
                        slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = olive[0];
                        break;
                }
            }


        }

        if (Global.WhiteSaucePastaUnlocked != 0)
        {
            // The white sauce slabs start at index 3. Their capacity is an end index, not a count:
            // a capacity of 5 unlocks slab[3] and slab[4], and a capacity of 3 or less unlocks
            // none.
            currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4]; // Index 4 is white sauce pasta item
            slabUnlocked = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
            for (int i = 3; i < slabUnlocked; i++)
            {
                slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                slabLock[i].SetActive(false);
                //Update Slab's Pasta Raw as per upgardation
                int upgradeLevel = 0;
                for (int j = 0; j < slab[i].Find("Item").childCount; j++)
                {
                    switch (slab[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID)
                    {
                        case 4:
                            // As on the red side, ID 5 reuses the level set by an ID 4 child
                            // earlier in the same slab.
                            upgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel;
                            slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = whiteSauceBoiledPasta[upgradeLevel];
                            break;
                        case 5:
                            slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = whiteSauce[upgradeLevel];
                            break;
                        case 6:
                            slab[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = tomato[0];
                            break;
                    }
                }
            }
        }
        if (!Global.isAutoCookerEnabledForPasta)
        {
            // Appliance upgrade 1 sets how many red sauce pans, counted from index 0, are shown.
            // The pan, its inner sprite and the raw sauce take the sprite for their own upgrade
            // level.
            currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1]; // Index is for frying pan
            int applianceUpgradeLevel = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
            for (int i = 0; i < applianceUpgradeLevel; i++)
            {
                fryingPan[i].gameObject.SetActive(true);
                fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = redSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
                fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = redSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
                fryingPan[i].GetChild(0).Find("RedSauce").GetComponent<SpriteRenderer>().sprite = redSauceRaw[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel];
            }
            if (Global.WhiteSaucePastaUnlocked != 0)
            {
                currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
                applianceUpgradeLevel = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
                // White sauce pans begin at index 4, and appliance 5's capacity is again an end
                // index. A capacity of 6 shows fryingPan[4] and fryingPan[5].
                for (int i = 4; i < applianceUpgradeLevel; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = whiteSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
                    fryingPan[i].GetChild(0).GetComponent<SpriteRenderer>().sprite = whiteSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
                    fryingPan[i].GetChild(0).Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite = whiteSauceRaw[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel];

                }
            }
        }
        else
        {
            // With the auto cooker on, both sauce pans are set up together, and the sauce starts
            // with its cooked sprite instead of the raw one that the frying pans use.
            AutoCookerManager.instance.autoCookerPan.redSaucePan.GetComponent<SpriteRenderer>().sprite = redSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
            AutoCookerManager.instance.autoCookerPan.whiteSaucePan.GetComponent<SpriteRenderer>().sprite = whiteSaucePan[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
            AutoCookerManager.instance.autoCookerPan.redSaucePan.GetChild(0).Find("RedSauce").GetComponent<SpriteRenderer>().sprite = redSauceCooked[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel];
            AutoCookerManager.instance.autoCookerPan.whiteSaucePan.GetChild(0).Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite = whiteSauceCooked[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel];
        }

        // Appliance upgrade 2 gives the number of main drink dispensers.
        // StartPreparingMainBeverage later runs only the dispensers whose parent is switched on
        // here.
        ApplianceUpgrade beverageApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        int dispenserCount = beverageApplianceUpgrade.capacity[beverageApplianceUpgrade.upgradeLevel];
        for (int i = 0; i < dispenserCount; i++)
        {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }

        // Each topping station has one set of chunk objects per upgrade level. Only the set for
        // the current level is switched on.
        if (Global.Ingredient2Unlocked != 0)
        {
            int cheeseLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
            for (int i = 0; i < sandwichCheeseChunk[cheeseLevel].obj.Length; i++)
            {
                sandwichCheeseChunk[cheeseLevel].obj[i].SetActive(true);
            }
        }
        if (Global.Ingredient3Unlocked != 0)
        {
            int lettuceLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel;
            for (int i = 0; i < sandwichLettuceChunk[lettuceLevel].obj.Length; i++)
            {
                sandwichLettuceChunk[lettuceLevel].obj[i].SetActive(true);
            }
        }
        if (Global.isBasilUnlocked)
        {
            int basilLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel;
            for (int i = 0; i < pastaBasilChunk[basilLevel].obj.Length; i++)
            {
                pastaBasilChunk[basilLevel].obj[i].SetActive(true);
            }
        }

        // Screen.height is an int, so this is integer arithmetic. For example, a 1080-pixel-high
        // screen gives 1080*7/200 = 37 on a tablet and 1080*7/100 = 75 otherwise.
        if (Global.isTablet)
        {
            offsetY = Screen.height * 7 / 200;
        }
        else
        {
            offsetY = Screen.height * 7 / 100;
        }


    }

    #endregion

    #region KitchenManagerUpdate

    /// <summary>
    /// Runs each frame through MenuSystem.OnUpdate. It enlarges a newly selected object once: an
    /// appetizer is set to 1.2 absolutely, and other objects are multiplied by 1.5, so a scale of 1
    /// becomes 1.5.
    /// </summary>
    void KitchenManagerUpdate()
    {
        if (selectedObject != null && doScale)
        {
            doScale = false;
            float scale = 1.5f;
            if (selectedObject.name.Equals("Appetizer"))
            {
                selectedObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);
            }
            else if (!selectedObject.name.Contains("Ingredient1" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel))
            {
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scale, selectedObject.transform.localScale.y * scale, selectedObject.transform.localScale.z);
            }
        }
    }

    #endregion

    #region CheckItemUnlocking

    /// <summary>
    /// First raises unlock flags for anything whose unlock level levelNo has reached. Each flag is
    /// checked first, so totalNumberOfItemsUnlocked goes up only once per item: by 2 for the
    /// appetizer and white sauce pasta, and by 1 for the rest. Then it switches on the objects for
    /// the items that are unlocked.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].unlockLevel && Global.isAppetizerUnlocked == false)
        {
            Global.isAppetizerUnlocked = true;
            Global.totalNumberOfItemsUnlocked += 2;
        }


        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].unlockLevel && Global.WhiteSaucePastaUnlocked == 0)
        {
            Global.WhiteSaucePastaUnlocked = 1;
            Global.totalNumberOfItemsUnlocked += 2;
        }


        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel && !Global.isBasilUnlocked)
        {
            Global.isBasilUnlocked = true;
            Global.totalNumberOfItemsUnlocked ++;
        }

        // The base pasta and red sauce sources are always shown, picking the object for each
        // ingredient's current upgrade level.
        ingredients0[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].SetActive(true);
        ingredients1_Raw[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].SetActive(true);

        if (Global.WhiteSaucePastaUnlocked != 0)
        {
            ingredients4[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].SetActive(true);
            ingredients5_Raw[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].SetActive(true);
        }

        ApplianceUpgrade currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
        if (levelNo >= currentApplianceUpgrade.unlockLevel && !Global.isFoodWarmerUnlocked)
        {
            Global.isFoodWarmerUnlocked = true;
            Global.totalNumberOfItemsUnlocked++;
        }
        // The food warmer shows storage slots 0 to capacity-1, and the frame sprite is chosen by
        // the slot count. A capacity of 2 shows storage[0] and storage[1] with
        // foodWarmerSprites[1]. This relies on the capacity being at least 1.
        if (Global.isFoodWarmerUnlocked)
        {
            int upgradeLevel = currentApplianceUpgrade.upgradeLevel;
            int storageCount = currentApplianceUpgrade.capacity[upgradeLevel];
            for (int i = 0; i < storageCount; i++)
            {
                storage[i].gameObject.SetActive(true);
            }
            foodWarmerSpriteRendrer.sprite = foodWarmerSprites[storageCount - 1];
        }

        if (Global.isAppetizerUnlocked)
        {
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive(true);

            int upgradeLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
            int applianceUpgradeLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[upgradeLevel];

            // Every appetizer plate is first shown faded (alpha 100) with its first child visible.
            // The next loop then makes the first capacity plates opaque and hides that child, so
            // plates past the capacity stay faded.
            for (int i = 0; i < appetizerPlates.Length; i++)
            {
                appetizerPlates[i].SetActive(true);
                appetizerPlates[i].GetComponent<SpriteRenderer>().enabled = true;
                appetizerPlates[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 100);
                appetizerPlates[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            for (int i = 0; i < applianceUpgradeLevel; i++)
            {
                appetizerPlates[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                appetizerPlates[i].transform.GetChild(0).gameObject.SetActive(false);
            }

        }
        // These checks run after the food warmer and appetizer setup. The objects they unlock are
        // switched on later, in StartGameplay, from the same Global flags.
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].unlockLevel && Global.Ingredient2Unlocked != 1)
        {
            Global.Ingredient2Unlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].unlockLevel && Global.Ingredient3Unlocked != 1)
        {
            Global.Ingredient3Unlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }

        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[5].unlockLevel && Global.IsSpecialItem_2_Unlocked != 1)
        {
          
            Global.IsSpecialItem_2_Unlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        // The iced teas (lemon, then peach) open at their products' unlock levels; their stations stand from then.
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].unlockLevel && Global.SideBeverage1Unlocked != 1)
        {
            Global.SideBeverage1Unlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].unlockLevel && Global.SideBeverage2Unlocked != 1)
        {
            Global.SideBeverage2Unlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        // The tea stations follow the flags every call, so a station is also hidden when its flag
        // is 0.
        lemonTeaDispenser.SetActive(Global.SideBeverage1Unlocked != 0);
        peachTeaDispenser.SetActive(Global.SideBeverage2Unlocked != 0);
    }


    #endregion

    #region StartPreparingMainBeverage

    /// <summary>
    /// Starts every main drink dispenser whose parent object is active, that is, those
    /// StartGameplay switched on within the dispenser capacity. Each one gets its drop object shown
    /// and BeverageManager.StartNow called with the same index.
    /// </summary>
    public void StartPreparingMainBeverage()
    {
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++)
        {
            if (BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.activeSelf)
            {
                BeverageManager.instance.colaDrop[i].gameObject.SetActive(true);
                BeverageManager.instance.StartNow(i);
            }
        }
    }
    #endregion

    #region Collabsebles

    /// <summary>
    /// Coroutine that lets the pasta-ready particles play for one second, then stops the system and
    /// its child systems and deactivates the object.
    /// </summary>
    IEnumerator StopParticle(int id)
    {
        yield return new WaitForSeconds(1);
        pastaReadyParticleObject[id].Stop(true);
        pastaReadyParticleObject[id].gameObject.SetActive(false);
    }

    #endregion

    #region OnFinishWhitePastaOnBoarding

    /// <summary>
    /// Closes the white pasta onboarding: it hides the panel holding onboarding object 73, clears
    /// the playing flag, marks the onboarding done and lets the timer run again.
    /// </summary>
    void OnFinishWhitePastaOnBoarding()
    {

        OnBoarding.instance.inGameOnBoardingObjs[73].transform.parent.gameObject.SetActive(false);
        OnBoarding.instance.onBoardingPlaying = false;
        Global.isWhitePastaOnBoardingDone = true;
        OnBoarding.instance.disableTimer = false;
        // Moves the customer clock's start so that the elapsed time (Time.time minus startTime)
        // starts again at timeBeforeOnBoarding plus 2 seconds. For example, with Time.time 100 and
        // timeBeforeOnBoarding 30, startTime becomes 68 and the elapsed time is 32.
        CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2;
        // Turns the dustbin's box collider back on, so it can be hit again.
        dustbin.GetComponent<BoxCollider>().enabled = true;
    }

    #endregion

    /// <summary>
    /// Settles selectedObject after a drop, so it expects selectedObject to be set. Pan contents
    /// are told to move back. Plate items are destroyed if a plate took them, and sent back if not.
    /// Then any matching onboarding step is advanced.
    /// </summary>
    void resetSelected()
    {
        // Pan contents are recognised by names built from the current levels. For example,
        // ingredient 1 at level 1 gives "Ingredient1_Cooked1", and ingredient 5 at level 2 in a
        // level 1 appliance gives "Ingredient5_Cooked2_1".
        if (selectedObject.name.Equals("Ingredient1_Cooked"+ UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) || 
            selectedObject.name.Equals("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel) ||
            selectedObject.name.Equals("Ingredient5_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel+"_"+ UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel) ||
            selectedObject.name.Equals("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel) ) // fryingPan
        {
            // A frying pan parent means the sauce is returned to its pan. The pan sprite goes back
            // to sorting order 4 and the sauce to 5, so the sauce draws above its pan.
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
            {
                shouldMove = true;

                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
                if (selectedObject.transform.Find("RedSauce") != null)
                    selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                else if (selectedObject.transform.Find("WhiteSauce") != null)
                    selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;


                if (OnBoarding.instance.onBoardingPlaying)
                {
                    // Each onboarding step that waits for a sauce pan to be released is swapped
                    // for its next message. Only the step currently showing is changed.
                    if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourRedSauceHereMsg && OnBoarding.instance.orderedPastaFirstTime)
                    {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapNPourRedSauceMsg);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourRedSauceHereMsg);
                    }
                    else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.pourWhiteSauceHere)
                    {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.whiteSauceIsReady);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.pourWhiteSauceHere);
                        
                    }
                    else if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.foodWarmerIntro) // Food Warmer is intro On board 
                    {
                        OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.savedByFoodWarmer);
                        OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.foodWarmerIntro);
                    }
                }
            }
            else if (selectedObject.transform.parent != null && selectedObject.transform.parent.parent != null && selectedObject.transform.parent.parent.name.Equals("AutoCooker"))
            {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 4;
                if (selectedObject.transform.Find("RedSauce") != null)
                    selectedObject.transform.Find("RedSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
                else if (selectedObject.transform.Find("WhiteSauce") != null)
                    selectedObject.transform.Find("WhiteSauce").GetComponent<SpriteRenderer>().sortingOrder = 5;
            }
            // Set for every matched pan name, including one that has neither a frying pan nor an
            // auto cooker parent.
            shouldMove = true;

            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.burnedPastaFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropSauceInDustbinMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.sauceBurnedMsg);
            }

        }
        else
        {
            // Both flags are cleared before DestroySelected, so a later drop is not destroyed
            // unless a plate takes it again.
            if (ProductManager.added && checkWithPlate)
            {
                ProductManager.added = false;
                checkWithPlate = false;
                DestroySelected();
            }
            else
            {
                
                shouldMove = true;
            }
            // Every slab goes back to its resting scale after any plate item drop, whether or not
            // the item was taken.
            for (int j = 0; j < slab.Length; j++)
            {
                slab[j].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[j].transform.localScale.z);
            }
            // These onboarding checks are independent, so when several "first time" flags are
            // true, each of their steps moves on in the same drop.
            if ( OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedPastaFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropPastaHereMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.pastaReadyToServeMsg);
            }
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropLemonTeaHere);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
            }
            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedCoffeeFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropCoffeeHereMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.coffeeReadyTapAndHandOverMsg);
            }

            if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedGarlicBreadFirstTime)
            {
                OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.dropGarlicBreadMsg);
                OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.garlicBreadReadyMsg);
            }
        }

    }
}
