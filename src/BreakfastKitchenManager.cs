/*
 * Sets up and drives a breakfast kitchen scene. Awake registers the shared instance, runs the
 * item-unlock check only during gameplay, and shows either the frying pans or the auto-cooker
 * depending on a global flag. Start then calls StartGameplay, which reads the current city's
 * appliance and ingredient upgrade levels to decide how many slabs, pans and dispensers to show,
 * which ingredient groups to activate and which sprites to use. StartPreparingMainBeverage starts
 * the active dispensers and the egg-pan check. While the component is enabled, its frame logic
 * runs through MenuSystem.OnUpdate, not Unity's Update, and enlarges a newly selected object once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System.Security;
using System.Security.Cryptography;
using DG.Tweening;


public partial class BreakfastKitchenManager : MonoBehaviour {

	Transform customerScaledObj;
	public ScaleCustomers[] scaleCustomers;

	ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
	Transform scaledPlatformPlate;

	/// <summary>
	/// Backing field for the instance property; Awake fills it only if nothing has claimed it yet,
	/// so the first manager to wake keeps it.
	/// </summary>
	private static BreakfastKitchenManager _instance;
	int counterForEmptyGrill = 0;
	public Image autoCookerUI;
    public Image autoCookerUI2;
    public string autoCookerName;
    public Transform targetPosForCollectable;

	public InputType inputType;
	public GameObject pauseBtn;

    // Displaying score deduction on order expiration
    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;
    public GameObject resultScreen;

    public GameObject selectedObject;
    // rotate selected object
    public GameObject itemSelected;

    public GameObject dustbin;

    public Transform[] storage;
    public GameObject[] storageParticle;
    public Sprite[] foodWarmerSprites;
    public string[] foodWarmerSpritesName;
    public SpriteRenderer foodWarmerSpriteRendrer;
    float maxScaledSizeOfDeliveryItem = 0.15f;
    public float[] deliveryItemOrignalScale;
    #region NewIngredients
    public FryingPanIngredientsCombinations[] fryingPanBaconCombination;
    public FryingPanIngredientsCombinations[] fryingPanEggCombination;
    public FryingPanIngredientsCombinations[] fryingPanSausageCombination;

    public IngredientChunk[] plateChunk;
    public IngredientChunk[] baconChunk;
    public IngredientChunk[] bakedbeanChunk;
    public IngredientChunk[] eggChunk;
    public IngredientChunk[] sausageChunk;
    public IngredientChunk[] friedTomatoesChunk;
    public IngredientChunk[] toastChunk;

    public ProductSprite[] productSprite;

    public MainDishDeliverySprite[] mainDishDeliverySprite;
    #endregion
    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    public GameObject[] slabLock;
    public GameObject[] appetizerPlates;
    public Transform[] fryingPan;
    public Transform fryingPanParentObj;
    public GameObject[] ingredientCookable;
    public GameObject autoCooker;
    public Sprite[] fryingPanSprites;
    public string[] fryingPanSpritesName;
    public GameObject[] appetizerRaw;
    public GameObject[] tomatoesFry;
    public GameObject[] toast;
    public GameObject[] bakedBeans;
    public Sprite[] pancakeDelivarySprite;
    public string[] pancakeDelivarySpriteNames;
    public Sprite[] orangeJuiceDeliverySprite;
    public string[] orangeJuiceDeliverySpriteNames;
    public Sprite[] danishPastryDeliverySprite;
    public string[] danishPastryDeliverySpriteNames;
    public GameObject refillSpecialItem;
    public GameObject stewPot;
    public Sprite[] plateSprites;
    public string[] plateSpritesNames;
    public Sprite[] breakfastEggSprites;
    public string[] breakfastEggSpritesNames;
    public Sprite[] friedTomatoeskSprites;
    public string[] friedTomatoesSpritesNames;
    public Sprite[] toastSprites;
    public string[] toastSpritesNames;
    public Sprite[] sausageSprites;
    public string[] sauasageSpritesNames;
    public Sprite[] baconSprites;
    public string[] baconSpritesNames;
    public Sprite[] bakedBeansSprites;
    public string[] bakedBeansSpritesNames;
    [HideInInspector]
    public Vector3 itemPos = new Vector3(0f, 0f, 0f);
    private Vector3 mousePositionPressed;
    private Vector3 mousePositionMoved;
    private Vector3 mousePositionMoved1;
    float scaleOnDrag = 1.15f;
    float platesOrignalScale = 1.0f;
    float scaleOffset = 20f;
    float offsetY = 50f;
    float scaleX;
    float scaleY;
    public bool isItemSelected;
    bool moved;
    /// <summary>
    /// Gate for the one-time enlargement in BreakfastKitchenManagerUpdate; the update clears it
    /// after scaling so the selected object does not grow again on every later frame.
    /// </summary>
    bool doScale = true;
    bool matched;
    bool canMatchWithCustomers;
    public Sprite shadowGlassSprites;
    public string shadowGlassSpritesName;
    public Sprite danishpastryShadowSprites;
    public string danishpastryShadowSpritesName;
    public Sprite storageEggSprites;
    public string storageEggSpritesName;
    /// <summary>
    /// Keys are comma-terminated, ascending ingredient ID lists: 51 egg, 52 fried tomatoes, 53
    /// toast, 54 bacon, 55 sausage, 56 baked beans. "51,53,54," (egg, toast and bacon) maps to 261.
    /// A list missing its trailing comma or out of order finds no entry.
    /// </summary>
    public IDictionary<string, int> productIDsDictionary = new Dictionary<string, int>
    {
       {"51,", 257},
       {"51,53,", 258},
       {"51,52,", 259},
       {"51,54,", 260},
       {"51,53,54,", 261},
       {"51,56,", 262},
       {"51,54,56,", 263},
       {"51,55,", 264},
       {"51,53,55,", 265},
       {"51,52,55,", 266},
       {"51,55,56,", 267},
       {"51,54,55,", 268},
       {"51,53,54,55,", 269},
       {"51,54,55,56,", 270}
    };
    public Vector2[] storageItemScale;
    public Vector2[] storageItemTargetScale;
    public BoxCollider danishPastryTray;

    public RaycastHit hit1;
    public GameObject[] sausageForCheckMission;

    //private vars
    int coinIndex = -1;
    float coinPickStartTime;
    bool isRefillButtonPressed;
    bool wrongDelivery = true;
    public bool shouldMove;
    bool checkWithPlate;
    bool playPlatePutDownSound;
    bool shouldPlaySFX;
    Vector2 destinationPos = Vector2.zero;
    //private vars


    public GameObject[] smoothiesForCheckMission;
    public GameObject[] cornForCheckMission;

    public static BreakfastKitchenManager instance
    {
        // Lazy lookup: if Awake has not run yet, or the stored object was destroyed (Unity's null
        // check treats it as null), the first BreakfastKitchenManager in the scene is searched for
        // and cached.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BreakfastKitchenManager>();
            }

            return _instance;
        }

    }


    void Awake()
    {
        // Keeps an instance already found by the property getter rather than overwriting it, so
        // callers that asked early see the same object.
        if (_instance == null)
        {
            _instance = this;
        }

        // Unlock checks depend on the level number and only apply in the gameplay state; in other
        // menu states the kitchen is shown without them.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
        }
        #region FryingPan
        // With the auto-cooker on, the manual pans and every cookable ingredient object are hidden
        // so only the auto-cooker takes cooking input; otherwise the pan parent is shown, and the
        // individual pans are switched on later by StartGameplay.
        if (Global.isAutoCookerEnabledForBreakfast)
        {
            fryingPanParentObj.gameObject.SetActive(false);
            for (int i = 0; i < ingredientCookable.Length; i++)
            {
                ingredientCookable[i].SetActive(false);
            }
            autoCooker.SetActive(true);
        }
        
        else
        {
            fryingPanParentObj.gameObject.SetActive(true);
        }
        #endregion

        // Clears any leftover tap flag from before the scene loaded so the first touch is handled
        // fresh.
        Global.isTapped = false;
    }

    void OnEnable()
    {
        // The per-frame handler is added and removed in matching pairs so a disabled manager never
        // receives MenuSystem updates and never gets subscribed twice.
        MenuSystem.OnUpdate += BreakfastKitchenManagerUpdate;
    }

    void OnDisable()
    {
        MenuSystem.OnUpdate -= BreakfastKitchenManagerUpdate;
    }

    void Start()
    {
        PlayerExperience.SetHUDValue();

        #region Slabs
        // Gameplay setup runs only in the in-game state, and only after every object's Awake has
        // set up the other managers this method uses.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
        #endregion
    }
    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();
        #region Slabs
        // Appliance slot 2 holds the slabs; its capacity at the current upgrade level is how many
        // slabs open, so slab and slabLock must each have at least that many entries.
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];		// 2 For Slabs
        int noOfSlabsToActivate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
        for (int i = 0; i < noOfSlabsToActivate; i++)
        {
            slab[i].gameObject.SetActive(true);
            // Resets the tint to opaque white, clearing any darkened look a locked slab may have
            // had.
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);
        }
        #endregion


        #region Frying Pan
        if (!Global.isAutoCookerEnabledForBreakfast)
        {
            // Pans form three groups: the first starts at index 0 and uses appliance slot 1, the
            // second starts at 4 and uses slot 5 (shown only once bacon is unlocked), and the
            // third starts at 8 and uses slot 7 (shown only once sausage is unlocked).
            applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];	//1 for Frying Pan
            int noOfFryingPanToActivate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
            for (int i = 0; i < noOfFryingPanToActivate; i++)
            {
                fryingPan[i].gameObject.SetActive(true);
                fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
            }
            if (Global.BaconUnlocked != 0)
            {
                applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];	//5 for Frying Pan2
                // Offsetting the count by the group's base index lets the loop run from 4. For
                // example, a capacity of 2 gives pans 4 and 5, each drawn with fryingPanSprites[4
                // + upgradeLevel].
                noOfFryingPanToActivate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel] + 4;
                for (int i = 4; i < noOfFryingPanToActivate; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[4 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
                }
            }
            if (Global.SausageUnlocked != 0)
            {
                applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[7];	//7 for Frying Pan3
                noOfFryingPanToActivate = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel] + 8;
                for (int i = 8; i < noOfFryingPanToActivate; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[8 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[7].upgradeLevel];
                }
            }
        }
        else
        {
            // With the auto-cooker on, each of its pans shows the first sprite of the combination
            // that matches the ingredient's upgrade level: egg uses ingredient slot 0, bacon slot
            // 3 and sausage slot 4.
            int levelOfItem = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanBreakfaast.eggPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanEggCombination[levelOfItem].sprite[0];
            levelOfItem = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanBreakfaast.baconPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanBaconCombination[levelOfItem].sprite[0];
            levelOfItem = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanBreakfaast.sausagePan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanSausageCombination[levelOfItem].sprite[0];
        }
        #endregion

        #region MainBevrage
        // Appliance slot 0 gives how many main-beverage dispensers to show.
        // StartPreparingMainBeverage later starts only the dispensers whose parent is active here.
        ApplianceUpgrade applianceUpgrade1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];		// 0 For Milkshakesss
        int noOfDispencersShouldActivate = applianceUpgrade1.capacity[applianceUpgrade1.upgradeLevel];
        for (int i = 0; i < noOfDispencersShouldActivate; i++)
        {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }
        #endregion

        #region Plate
        // Only the plate group for the current slot-3 upgrade level is activated. At level 1,
        // every object in plateChunk[1].obj is switched on, and groups for other levels are left
        // as they are.
        for (int i = 0; i < plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj.Length; i++)
        {
            plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj[i].SetActive(true);
        }
        #endregion

        #region Eggs
        // Ingredient upgrade slots used below: 0 eggs, 1 fried tomatoes, 2 toast, 3 bacon, 4
        // sausage, 5 baked beans; each chunk array is indexed by that slot's level.
        for (int i = 0; i < eggChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; i++)
        {
            eggChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[i].SetActive(true);
        }
        #endregion

        #region friedTomatoes
        for (int i = 0; i < friedTomatoesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++)
        {
            friedTomatoesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[i].SetActive(true);
        }
        #endregion

        #region toast
        for (int i = 0; i < toastChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; i++)
        {
            toastChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[i].SetActive(true);
        }
        #endregion

        #region Bacon
        // Bacon, baked beans and sausage are shown only once their unlock flag is nonzero; eggs,
        // tomatoes and toast are always activated.
        if (Global.BaconUnlocked != 0)
        {
            for (int i = 0; i < baconChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++)
            {
                baconChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive(true);
            }
        }
        #endregion

        #region Bakedbeans
        if (Global.BakedBeanUnlocked != 0)
        {
            for (int i = 0; i < bakedbeanChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++)
            {
                bakedbeanChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive(true);
            }
        }
        #endregion

        #region Sausage
        if (Global.SausageUnlocked != 0)
        {
            for (int i = 0; i < sausageChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++)
            {
                sausageChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive(true);
            }
        }
        #endregion

        // The drag offset becomes 7 percent of screen height, halved on tablets. The arithmetic is
        // integer before assignment, so a 1080-pixel screen gives 75, or 37 on a tablet.
        offsetY = Screen.height * 7 / 100;
        if(Global.isTablet)
            offsetY = Screen.height * 7 / 200;
        // Change item sprite according to the upgrade level
        ChangeItemSpriteAccordingToUpgradeLevel();

        #region FoodWarmer
        // The food warmer sprite follows capacity, not level: a capacity of 3 picks
        // foodWarmerSprites[2]. Capacity therefore has to be at least 1 and no more than the
        // sprite count.
        applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int level = applianceUpgrade.upgradeLevel;
        int capacity = applianceUpgrade.capacity[level];
        foodWarmerSpriteRendrer.sprite = foodWarmerSprites[capacity - 1];
        #endregion
    }

    /// <summary>
    /// Starts a drop and preparation only on dispensers whose parent StartGameplay activated, so
    /// this should run after setup.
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
        // Resets the empty-pan flag before starting the coroutine, so the new check does not start
        // from an earlier true value.
        Global.isBreakfastEggPanEmptyFor6Sec = false;
        StartCoroutine(CheckEmptyEggPan());
    }

    void BreakfastKitchenManagerUpdate()
    {
        // Runs once per newly selected object while doScale is set; the branches below pick a
        // scale factor from the object's name.
        if (selectedObject != null && doScale)
        {
            doScale = false;
            float scale = 1.15f,scale1 = 1.75f, scale2 = 2.5f;
            // Bacon pieces for the current bacon level are left unscaled: at level 2 any name
            // containing "Bacon2" matches. Objects named exactly "Item" or "Item(Clone)" are also
            // left unscaled.
            if (!selectedObject.name.Contains("Bacon" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel) 
                && !(selectedObject.name == "Item") && !(selectedObject.name == "Item(Clone)"))
            {
                if (!(selectedObject.name.Contains("Appetizer")) && !(selectedObject.name.Contains("SpecialItem2")))
                {
                    // Main beverages get a fixed absolute scale of 0.9, so repeated selection
                    // cannot make them grow. Other non-appetizer items are multiplied by 1.75, so
                    // 0.2 becomes 0.35.
                    if (selectedObject.name.Contains("Main Beverage"))
                    {
                        selectedObject.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
                    }
                    else
                    {
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scale1, selectedObject.transform.localScale.y * scale1, selectedObject.transform.localScale.z);
                    }
                }
                else if (!(selectedObject.name.Contains("Tomatoes")) && !(selectedObject.name.Contains("Toast")) && !(selectedObject.name.Contains("Beans")))
                {
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scale, selectedObject.transform.localScale.y * scale, selectedObject.transform.localScale.z);
                }
                else
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scale2, selectedObject.transform.localScale.y * scale2, selectedObject.transform.localScale.z);
            }
        }
    }
}
