/*
 * Sets up the bubble tea kitchen for play and enlarges whichever item the player has selected.
 * Awake registers the singleton and checks item unlocks, and Start then fills the HUD and, only in
 * the in-game menu state, calls StartGameplay. StartGameplay reads the Global unlock flags and
 * per-city upgrade levels and uses them to show or hide juice makers, lock overlays,
 * upgrade-specific ingredient visuals, the pretzel oven, table-top slots and the fortune cookie
 * refill. While enabled, the class hooks BubbleTeaKitchenManagerUpdate into MenuSystem.OnUpdate.
 * The doScale flag makes each selection's enlargement run once.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class BubbleTeaKitchenManager : MonoBehaviour
{

    private Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;
    private ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    private Transform scaledPlatformPlate;
    /// <summary>
    /// Starts at 10.
    /// </summary>
    private int merchandiseTipAmount = 10;
    /// <summary>
    /// Starts at 0.15.
    /// </summary>
    private float maxScaledSizeOfDeliveryItem = 0.15f;
    private Vector3 itemPos = new Vector3(0f, 0f, 0f);
    private float scaleOnDrag = 1.15f;
    private float platesOrignalScale = 1f;
    private float scaleOffset = 20f;
    private float offsetY = 50f;
    /// <summary>
    /// doScale is cleared by the update handler after it scales a selection, so the scale is
    /// applied a single time until something sets it back to true.
    /// </summary>
    private bool doScale = true, wrongDelivery = true;
    /// <summary>
    /// Starts at -1, a value outside any array index.
    /// </summary>
    private int previousPlateID = -1;
    private bool isRefillButtonPressed;
    private Vector2 destinationPos = Vector2.zero;
    /// <summary>
    /// Also starts at -1, outside any array index.
    /// </summary>
    private int coinIndex = -1;

    private static BubbleTeaKitchenManager _instance;
    /// <summary>
    /// Lazy accessor: if no instance is registered yet, it searches the scene with
    /// FindObjectOfType, so callers can reach the manager even before its Awake has run.
    /// </summary>
    public static BubbleTeaKitchenManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BubbleTeaKitchenManager>();
            }
            return _instance;
        }
    }

    public Transform targetPosForCollectable;
    public InputType inputType;
    public GameObject pauseBtn;

    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;
    public GameObject resultScreen;
    public GameObject selectedObject;
    public GameObject itemSelected;

    public GameObject dustbin;
    private bool shouldPlaySFX;

    public float[] deliveryItemOrignalScale;

    public IngredientChunk[] glassChunk;

    public GameObject[] glassShadow;

    public GameObject[] blueberry_BlackberryChunk;
    public GameObject[] coconut_VanilaChunk;
    public GameObject[] strawberry_RaspberryChunk;
    public GameObject[] taro_LavenderChunk;
    public GameObject[] lime_MatchaChunk;
    public GameObject[] mango_PassionFruitChunk;
    public GameObject[] boba;

    public Sprite[] blueberry_BlackberryJuiceSprite;
    public string[] blueberry_BlackberryJuiceSpriteName;
    public Sprite[] coconut_VanilaSpriteJuiceSprite;
    public string[] coconut_VanilaSpriteJuiceSpriteName;
    public Sprite[] strawberry_RaspberrySpriteJuiceSprite;
    public string[] strawberry_RaspberrySpriteJuiceSpriteName;
    public Sprite[] taro_LavenderSpriteJuiceSprite;
    public string[] taro_LavenderSpriteJuiceSpriteName;
    public Sprite[] lime_MatchaSpriteJuiceSprite;
    public string[] lime_MatchaSpriteJuiceSpriteName;
    public Sprite[] mango_PassionFruitSpriteJuiceSprite;
    public string[] mango_PassionFruitSpriteJuiceSpriteName;

    public IngredientChunk[] fruit_GarnishChunk;

    public IngredientChunk[] whippedCreameChunk;

    public IngredientChunk[] baloonChunk;

    public IngredientChunk[] popcornChunk;

    public IngredientChunk[] cupChunk;

    public IngredientChunk[] lolipopChunk;

    public GameObject pretzelOvenMaker;

    private GameObject ingredientobject;

    public Transform[] glass;

    public GameObject[] plateParticleObject;

    public ParticleSystem[] pastaReadyParticleObject;

    public GameObject[] tableTopLockobj;

    private GameObject previousSelectedObject;
    private Vector3 mousePositionPressed, mousePositionMoved, mousePositionMoved1;

    private float scaleX, scaleY;

    public Sprite[] fortuneCakeDeliverySprite;
    public string[] fortuneCakeDeliverySpriteName;
    public Sprite[] blueberry_BlackberryTeaSprite;
    public string[] blueberry_BlackberryTeaSpriteName;
    public Sprite[] coconut_VanilaSpriteTeaSprite;
    public string[] coconut_VanilaSpriteTeaSpriteName;
    public Sprite[] strawberry_RaspberrySpriteTeaSprite;
    public string[] strawberry_RaspberrySpriteTeaSpriteName;
    public Sprite[] taro_LavenderSpriteTeaSprite;
    public string[] taro_LavenderSpriteTeaSpriteName;
    public Sprite[] lime_MatchaSpriteTeaSprite;
    public string[] lime_MatchaSpriteTeaSpriteName;
    public Sprite[] mango_PassionFruitSpriteTeaSprite;
    public string[] mango_PassionFruitSpriteTeaSpriteName;
    public Sprite[] bobaWithTeaSprite;
    public string[] bobaWithTeaSpriteName;
    public Sprite[] whippedCreamWithTeaSprite;
    public string[] whippedCreamWithTeaSpriteName;
    public Sprite[] fruitgarnishWithTeaSprite;
    public string[] fruitgarnishWithTeaSpriteName;

    public GameObject refillSpecialItem;

    public Sprite[] cupsDeliverSprite;
    public string[] cupsDeliverSpriteName;
    public Sprite[] balloonDeliverSprite;
    public string[] balloonDeliverSpriteName;
    public Sprite[] lolipopDeliverySprite;
    public string[] lolipopDeliverySpriteName;
    public Sprite[] popcornDeliverySprite;
    public string[] popcornDeliverySpriteName;

    public Sprite[] glassEmptySprite;
    public string[] glassEmptySpriteName;
    public Sprite[] glassfilledSprite;
    public string[] glassfilledSpriteName;

    public GameObject[] ingredientlockobj;

    public bool isItemSelected;

    private bool moved;

    public GameObject whipperedcreamSpoonOnIcecream;

    private bool matched;

    private bool canMatchWithCustomers;

    private float bobaTimerCounter;

    public RaycastHit hit1;

    public bool shouldMove;
    private bool playPlatePutDownSound;

    private RaycastHit hit3;

    private bool checkWithPlate;

    private GameObject storageIngridient;

    private float coinPickStartTime;

    /// <summary>
    /// Registers this object as the singleton only when none is set, so an instance already found
    /// through the accessor is kept.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        // Unlock checks use the current level number and happen only in the in-game state, not on
        // menu screens.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
        }
        // Clears the shared tap flag so a tap from a previous screen does not carry into this
        // kitchen.
        Global.isTapped = false;
        ChangeItemSpriteAccordingToUpgradeLevel();
    }

    /// <summary>
    /// Start runs after every Awake, so the singleton and unlock state are settled before the HUD
    /// and kitchen are set up.
    /// </summary>
    void Start()
    {
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
    }

    /// <summary>
    /// Configures the kitchen from saved progress. For each unlockable flavor, a nonzero Global
    /// unlock flag turns on its juice maker, hides its lock overlay, sets the maker's fill sprite
    /// from the flavor's upgrade level, and shows only the chunk whose index equals that level. A
    /// zero flag hides the maker and shows the lock.
    /// </summary>
    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();
        // Resets the boba steamer's elapsed time so each session's cooking starts from zero.
        bobaSteamerTimer = 0f;

        // With the auto cooker enabled, targetBobaSteamer is left unchanged here.
        if (!Global.isAutoCookerEnabledForBubbleTea)
        {
            // The target is the steamer's preparation time at its current upgrade level, read from
            // the per-city appliance upgrades.
            targetBobaSteamer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)Apliances.BubbleTea_bobaSteamer].preprationTime[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)Apliances.BubbleTea_bobaSteamer].upgradeLevel];
        }

        // One variable is reused for every block below and reassigned before each loop, so each
        // loop compares against its own item's level.
        int flavorUpgradeLevel = 0;
        if (Global.BubbleTeaStrawberryAndRaspberryUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.StrawberryRaspberry].upgradeLevel;
            JuiceMaker.instance.juiceMakers[2].juiceMaker.SetActive(true);
            JuiceMaker.instance.juiceMakers[2].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[flavorUpgradeLevel];
            ingredientlockobj[2].SetActive(false);
            // Shows exactly one visual per level: with upgrade level 1, only index 1 is activated
            // and all others are hidden. A level at or past the array length hides every chunk.
            for (int i = 0; i < strawberry_RaspberryChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    strawberry_RaspberryChunk[i].SetActive(true);
                }
                else
                {
                    strawberry_RaspberryChunk[i].SetActive(false);
                }
            }

        }
        else
        {
            ingredientlockobj[2].SetActive(true);
            JuiceMaker.instance.juiceMakers[2].juiceMaker.SetActive(false);
        }
        // Juice maker slot 0 and lock slot 0 belong to the blackberry and blueberry flavor; the
        // fill sprite is looked up directly rather than from flavorUpgradeLevel, which is set only
        // afterwards.
        if (Global.BubbleTeaBlackberryAndBlueberryUnlock != 0)
        {
            JuiceMaker.instance.juiceMakers[0].juiceMaker.SetActive(true);
            JuiceMaker.instance.juiceMakers[0].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.BlackberryBlueberry].upgradeLevel];
            ingredientlockobj[0].SetActive(false);
            flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.BlackberryBlueberry].upgradeLevel;
            for (int i = 0; i < blueberry_BlackberryChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    blueberry_BlackberryChunk[i].SetActive(true);
                }
                else
                {
                    blueberry_BlackberryChunk[i].SetActive(false);
                }
            }

        }
        else
        {
            JuiceMaker.instance.juiceMakers[0].juiceMaker.SetActive(false);
            ingredientlockobj[0].SetActive(true);

        }

        // Slot 1 is coconut and vanilla.
        if (Global.BubbleTeaCoconutAndVanillaUnlock != 0)
        {
            JuiceMaker.instance.juiceMakers[1].juiceMaker.SetActive(true);
            JuiceMaker.instance.juiceMakers[1].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.coconutVanilla].upgradeLevel];
            flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.coconutVanilla].upgradeLevel;
            ingredientlockobj[1].SetActive(false);
            for (int i = 0; i < coconut_VanilaChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    coconut_VanilaChunk[i].SetActive(true);
                }
                else
                {
                    coconut_VanilaChunk[i].SetActive(false);
                }
            }
        }
        else
        {
            JuiceMaker.instance.juiceMakers[1].juiceMaker.SetActive(false);
            ingredientlockobj[1].SetActive(true);

        }


        // Slot 5 is mango and passion fruit.
        if (Global.BubbleTeaMangoAndPassionFruitUnlock != 0)
        {
            JuiceMaker.instance.juiceMakers[5].juiceMaker.SetActive(true);
            JuiceMaker.instance.juiceMakers[5].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.MangoPasionFruit].upgradeLevel];
            flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.MangoPasionFruit].upgradeLevel;
            ingredientlockobj[5].SetActive(false);
            for (int i = 0; i < mango_PassionFruitChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    mango_PassionFruitChunk[i].SetActive(true);
                }
                else
                {
                    mango_PassionFruitChunk[i].SetActive(false);
                }
            }
        }
        else
        {
            JuiceMaker.instance.juiceMakers[5].juiceMaker.SetActive(false);
            ingredientlockobj[5].SetActive(true);

        }

        // Lime and matcha has no unlock check here: its chunk and fill sprite (maker slot 4) are
        // set from the upgrade level every time, and its maker's active state is not touched.
        flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.LimeMatcha].upgradeLevel;
        for (int i = 0; i < lime_MatchaChunk.Length; i++)
        {
            if (i == flavorUpgradeLevel)
            {
                lime_MatchaChunk[i].SetActive(true);

            }
            else
            {
                lime_MatchaChunk[i].SetActive(false);
            }
        }
        JuiceMaker.instance.juiceMakers[4].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.LimeMatcha].upgradeLevel];

        // Taro and lavender is handled like lime and matcha, using maker slot 3, with no unlock
        // check.
        flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.TaroLavender].upgradeLevel;
        for (int i = 0; i < taro_LavenderChunk.Length; i++)
        {
            if (i == flavorUpgradeLevel)
            {
                taro_LavenderChunk[i].SetActive(true);

            }
            else
            {
                taro_LavenderChunk[i].SetActive(false);
            }
        }
        JuiceMaker.instance.juiceMakers[3].juiceMakerJuice.GetComponent<SpriteRenderer>().sprite = JuiceMaker.instance.juicemakerFillSprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.TaroLavender].upgradeLevel];

        // Fruit garnish uses lock slot 6 and toggles the first object of each IngredientChunk, not
        // the chunk itself.
        if (Global.BubbleTeaFruitGarnishUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.FruitGarnish].upgradeLevel;
            ingredientlockobj[6].SetActive(false);
            for (int i = 0; i < fruit_GarnishChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    fruit_GarnishChunk[i].obj[0].SetActive(true);
                }
                else
                {
                    fruit_GarnishChunk[i].obj[0].SetActive(false);
                }
            }
        }
        else
        {
            ingredientlockobj[6].SetActive(true);

        }
        // Whipped cream has no unlock check and always shows the visual for its current upgrade
        // level.
        flavorUpgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)BubbleTeaIngridients.WhippedCream].upgradeLevel;
        for (int i = 0; i < whippedCreameChunk.Length; i++)
        {
            if (i == flavorUpgradeLevel)
            {
                whippedCreameChunk[i].obj[0].SetActive(true);
            }
            else
            {
                whippedCreameChunk[i].obj[0].SetActive(false);
            }
        }
        // Balloon, cups, lollipop and popcorn read product upgrades rather than ingredient
        // upgrades. When one of them is locked, this method leaves its visuals as they are.
        if (Global.BubbleTeaBalloonUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Baloon].upgradeLevel;
            for (int i = 0; i < baloonChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    baloonChunk[i].obj[0].SetActive(true);
                }
                else
                {
                    baloonChunk[i].obj[0].SetActive(false);
                }
            }
        }
        if (Global.BubbleTeaCupsUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Cups].upgradeLevel;
            for (int i = 0; i < cupChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    cupChunk[i].obj[0].SetActive(true);
                }
                else
                {
                    cupChunk[i].obj[0].SetActive(false);
                }
            }
        }

        if (Global.BubbleTeaLollipopUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.Lollipop].upgradeLevel;
            for (int i = 0; i < lolipopChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    lolipopChunk[i].obj[0].SetActive(true);
                }
                else
                {
                    lolipopChunk[i].obj[0].SetActive(false);
                }
            }
        }
        if (Global.BubbleTeaPopcornUnlock != 0)
        {
            flavorUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[(int)BubbleTeaDeliveryItems.popcorn].upgradeLevel;
            for (int i = 0; i < popcornChunk.Length; i++)
            {
                if (i == flavorUpgradeLevel)
                {
                    popcornChunk[i].obj[0].SetActive(true);
                }
                else
                {
                    popcornChunk[i].obj[0].SetActive(false);
                }
            }
        }

        if (Global.BubbleTeaPretzelUnlock != 0)
        {

            pretzelOvenMaker.SetActive(true);
        }
        else
        {
            pretzelOvenMaker.SetActive(false);
        }

        // The glass visual follows the platform appliance's upgrade level, not an ingredient
        // level.
        flavorUpgradeLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)Apliances.BubbleTea_Platform].upgradeLevel;
        for (int i = 0; i < glassChunk.Length; i++)
        {
            if (i == flavorUpgradeLevel)
            {
                glassChunk[i].obj[0].SetActive(true);
            }
            else
            {
                glassChunk[i].obj[0].SetActive(false);
            }
        }

        // Table-top slots unlock from the appliance's capacity at its current level. Index 0 is
        // never touched, so with capacity 3 only locks 1 and 2 are hidden, and with capacity 1 or
        // less nothing is hidden.
        ApplianceUpgrade cl = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)Apliances.BubbleTea_TableTop];
        for (int i = 1; i < cl.capacity[cl.upgradeLevel]; i++)
        {
            tableTopLockobj[i].SetActive(false);
        }

        // Screen.height is an int, so this is integer division: on a 1080-pixel-high screen a
        // tablet gets 7560 / 200 = 37 (37.8 truncated) and other devices get 7560 / 100 = 75.
        if (Global.isTablet)
        {
            offsetY = Screen.height * 7 / 200;
        }
        else
        {
            offsetY = Screen.height * 7 / 100;
        }

        // Called again after Awake's call, now that the upgrade-dependent visuals above have been
        // set.
        ChangeItemSpriteAccordingToUpgradeLevel();

        // With no fortune cookies left, the refill item is shown, InGameState recomputes its size,
        // and the special item's shadow and BoxCollider are turned off so it cannot be tapped.
        if (Global.BubbleTeaFortuneCookiesCount <= 0)
        {
            if (!refillSpecialItem.activeSelf)
            {
                refillSpecialItem.SetActive(true);
            }
            InGameState.instance.ComputeSize();
            SpecialItem2.instance.shadowObj[0].SetActive(false);
            SpecialItem2.instance.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps exactly one handler registered
    /// while the object is active, and none after it is disabled, so MenuSystem never calls into a
    /// disabled kitchen.
    /// </summary>
    private void OnEnable()
    {
        MenuSystem.OnUpdate += BubbleTeaKitchenManagerUpdate;
    }

    private void OnDisable()
    {
        MenuSystem.OnUpdate -= BubbleTeaKitchenManagerUpdate;
    }

    /// <summary>
    /// Runs on each MenuSystem update rather than Unity's Update. It acts only on the first tick
    /// after a selection while doScale is true, then clears the flag so the enlargement is not
    /// repeated every frame.
    /// </summary>
    private void BubbleTeaKitchenManagerUpdate()
    {
        if (selectedObject != null && doScale)
        {
            doScale = false;

            float tempScale1 = 1.15f;
            float tempScale2 = 1.75f;
            float tempScale3 = 2.50f;

            /*
			 * juices does not interact with transform.scale
			 */
            if (selectedObject.name.Contains("_Juice"))
            {
                // Writes the object's current scale back unchanged, so juices keep whatever size
                // they already had.
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x, selectedObject.transform.localScale.y, selectedObject.transform.localScale.z);
            }
            else if (selectedObject.name.Contains("Cup_") ||
                selectedObject.name.Contains("Lolipop_") ||
                selectedObject.name.Contains("Popcorn_") ||
                selectedObject.name.Contains("Baloon_"))
            {
                // Delivery products get a fixed scale of 1.45 on x and y, whatever their earlier
                // size; z is kept.
                selectedObject.transform.localScale = new Vector3(1.45f, 1.45f, selectedObject.transform.localScale.z);
            }
            else if (selectedObject.name.Contains("Fruit_Garnish_") ||
                        selectedObject.name.Contains("WhippedCream_"))
            {
                // Garnish and whipped cream are set to 1 on x and y, whatever their earlier size.
                selectedObject.transform.localScale = new Vector3(1f, 1f, selectedObject.transform.localScale.z);
            }
            else if (!selectedObject.name.Equals("Item") && !selectedObject.name.Equals("Item(Clone)"))
            {
                // Any other selection is multiplied by 1.75 on x and y, so a scale of 0.8 becomes
                // 1.4; z is kept so depth ordering is unchanged.
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * tempScale2, selectedObject.transform.localScale.y * tempScale2, selectedObject.transform.localScale.z);
            }
        }
    }
}
