/*
 * Sets up and runs the tapas kitchen scene as a scene-wide singleton MonoBehaviour. Awake
 * registers the instance, runs the item-unlock check for the current level when the menu is in the
 * in-game state, and shows the frying-pan parent. Start then calls StartGameplay, which turns on
 * slabs, frying pans, fresca dispensers, ingredient chunks and food-warmer slots from per-city
 * appliance and ingredient upgrade levels and the Global unlock flags. StartPreparingMainBeverage
 * later starts whichever dispensers that setup activated. Per-frame work is hooked to the static
 * MenuSystem.OnUpdate event, which is subscribed in OnEnable and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class TapasKitchenManager : MonoBehaviour
{
    /// <summary>
    /// The four fresca managers are tied to fixed dispenser indices: cucumber 0, pineapple 1,
    /// tamarind 2, watermelon 3. The same index is passed to both SetMainBeverageDispenser and
    /// StartNow.
    /// </summary>
    public BeverageManager cucumberFrescaManager;
    public BeverageManager pineappleFrescaManager;
    public BeverageManager tamarindFrescaManager;
    public BeverageManager watermelonFrescaManager;

    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    float maxScaledSizeOfDeliveryItem = 0.15f;
    Vector3 itemPos = new Vector3(0, 0, 0);
    private Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;
    private Transform scaledPlatformPlate;
    /// <summary>
    /// Backing field for the instance property. It is set by Awake or filled lazily by the getter.
    /// </summary>
    static TapasKitchenManager _instance;

    public Transform targetPosForCollectable;

    public InputType inputType;

    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;

    public GameObject resultScreen;
    public GameObject selectedObject;
    public GameObject itemSelected;
    public GameObject dustbin;
    public Transform[] storage;
    public GameObject[] storageParticle;
    public SpriteRenderer foodWarmerSpriteRendrer;
    private bool isObjScaled = false;
	public float[] deliveryItemOrignalScale;
    public FryingPanIngredientsCombinations[] fryingPanCalamariCombination;
    public FryingPanIngredientsCombinations[] fryingPanPadronPepperCombination;
    public FryingPanIngredientsCombinations[] fryingPanPatatasBravasCombination;
    public FryingPanIngredientsCombinations[] fryingPanChickenChorizoCombination;
    public IngredientChunk[] plateChunk;
    public IngredientChunk[] chilliAioliChunk;
    public IngredientChunk[] marinatedOliveChunk;
    public IngredientChunk[] lemonSliceChunk;
    public IngredientChunk[] bechamelSauceChunk;
    public IngredientChunk[] calamariChunk;
    public IngredientChunk[] padronPepperChunk;
    public IngredientChunk[] patatasBravasChunk;
    public IngredientChunk[] chorizoChunk;
    public ProductSprite[] productSprite;
    public MainDishDeliverySprite[] mainDishDeliverySprite;
    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    public GameObject[] slabLock;
    public GameObject[] appetizerPlates;
    public GameObject[] appetizerRaw;    
    public Transform[] fryingPan;
    public Transform fryingPanParentObj;
    public GameObject[] ingredientCookable;
    public GameObject autoCooker;
	public GameObject[] lemonSlice;
	public GameObject[] bechamelSauce;
	public GameObject[] marinatedOlive;
	public GameObject[] chilliAioli;
    public GameObject refillSpecialItem;
    public GameObject croquetteFryer;

    public Sprite[] plateSpritesLeft;
    public Sprite[] plateSprites;
    public Sprite[] calamariSprites;
    public Sprite[] padronPepperSprites;
    public Sprite[] patatasBravasSprites;
    public Sprite[] chorizoSprites;
    public Sprite[] lemonSliceSprites;
    public Sprite[] croquetteSprites;
    public Sprite[] bechamelSauceSprites;
    public Sprite[] marinatedOliveSprites;
    public Sprite[] chilliAioliSprites;
    public Sprite[] tresLechesCakeDeliverySprite;
    public Sprite[] foodWarmerSprites;
    public Sprite[] cucumberFreskaDispenserSprite;
    public Sprite[] pineappleFreskaDispenserSprite;
    public Sprite[] tamarindFreskaDispenserSprite;
    public Sprite[] WatermelonFreskaDispenserSprite;
    public Sprite[] fryingPanSprites;

    Vector3 mousePositionPressed;
    Vector3 mousePositionMoved;
    Vector3 mousePositionMoved1;
    float scaleX;
    float scaleY;
    public bool isItemSelected = false;
    bool moved = false;
    bool matched = false;
    bool canMatchWithCustomers;
	public BoxCollider tresLechesCakeTray;
	public static bool startcroquetteFyer;
	public PotatoWedgesManager croquetteFyerManager;
	public GameObject croquetteAutoFryer;
    float scaleOnDrag = 1.15f;
    float platesOrignalScale = 1;

    public  RaycastHit hit1;
    bool isRefillButtonPressed = false;
    public bool shouldMove = false;

    bool checkWithPlate = false;
    bool playPlatePutDownSound = false;
    float scaleOffset = 20;
    /// <summary>
    /// The value 50 only lasts until StartGameplay replaces it with a value derived from screen
    /// height.
    /// </summary>
    float offsetY = 50;
    bool doScale = true;
    bool shouldPlaySFX = false;
    int coinIndex = -1;
    bool wrongDelivery = true;
    private Vector2 destinationPos = Vector2.zero;
    public int clipLength = 0;

    /// <summary>
    /// Returns the cached instance, or searches the scene once when none is cached. The result is
    /// still null if no TapasKitchenManager exists.
    /// </summary>
    public static TapasKitchenManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<TapasKitchenManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the first manager to wake claims _instance, and later ones leave it unchanged. Because
    /// Awake runs before Start, the unlock check for Global.levelNumber completes before
    /// StartGameplay reads the unlock flags.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }


        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
        }

        fryingPanParentObj.gameObject.SetActive(true);
        Global.isTapped = false;
    }

    /// <summary>
    /// MenuSystem.OnUpdate drives this component's per-frame logic instead of Unity's Update.
    /// </summary>
    private void OnEnable()
    {
        MenuSystem.OnUpdate += TapasKitchenManagerUpdate;
    }

    /// <summary>
    /// Unsubscribing stops the static event from calling into a disabled or destroyed manager.
    /// </summary>
    private void OnDisable()
    {
        MenuSystem.OnUpdate -= TapasKitchenManagerUpdate;
    }

    // Use this for initialization
    void Start()
    {
        // The HUD is refreshed in every menu state, but gameplay setup happens only in the in-game
        // state.
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
    }
	void StartGameplay(){
        PlayerExperience.CalculatePlayerExperience();
		

        //for tapas upgrade
        ApplianceUpgrade currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int currentFryingPanCount = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];

        for(int i = 0 ; i < currentFryingPanCount ;i++)
        {
            slab[i].gameObject.SetActive(true);
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);
        }
		// The fryingPan array is laid out in blocks of three: 0-2 for appliance 0, 3-5 for
		// appliance 1, 6-8 for appliance 7 and 9-11 for appliance 10. Each capacity is therefore
		// expected to stay within three.
		currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
		currentFryingPanCount = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
		for(int i = 0 ; i <currentFryingPanCount ; i ++){
			fryingPan[i].gameObject.SetActive(true);
			// The sprites come in blocks of four per appliance, using the level plus 0, 4, 8 or
			// 12. For example, appliance 1 at level 2 uses fryingPanSprites[6].
			fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel];
		}
		currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
		currentFryingPanCount = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
		for(int i = 3 ; i < (3+currentFryingPanCount) ; i ++){	
            fryingPan[i].gameObject.SetActive(true);
			fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[4+UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
		}

		// Chorizo and padron pepper pans are enabled only when their Global unlock flag is
		// nonzero. Calamari and patatas bravas pans are enabled unconditionally.
		if (Global.IsTapasChorizoUnlock != 0)
		{
			currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[7];
			currentFryingPanCount = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
			for (int i = 6; i < (6 + currentFryingPanCount); i++)
			{
				fryingPan[i].gameObject.SetActive(true);
				fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[8 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[7].upgradeLevel];
            }
		}
		if (Global.IsTapasPadronPepperUnlock != 0)
		{
			currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[10];
			currentFryingPanCount = currentApplianceUpgrade.capacity[currentApplianceUpgrade.upgradeLevel];
			for (int i = 9; i < (9 + currentFryingPanCount); i++)
			{
				fryingPan[i].gameObject.SetActive(true);
				fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[12 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[10].upgradeLevel];
			}
		}


     
        // The cucumber dispenser is always shown and registered. Pineapple, tamarind and
        // watermelon are added only when their unlock flags are nonzero.
        currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];//cucumber tap
        cucumberFrescaManager.colaDispencer[0].transform.parent.gameObject.SetActive(true);
		cucumberFrescaManager.SetMainBeverageDispenser(0);

        if (Global.IsTapasPineappleFrescaUnlock != 0)
        {
            currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];//pineapple tap
            pineappleFrescaManager.colaDispencer[0].transform.parent.gameObject.SetActive(true);
            pineappleFrescaManager.SetMainBeverageDispenser(1);
        }

		if (Global.IsTapasTamarindFrescaUnlock != 0)
		{
			currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[8];//tamarind tap
			tamarindFrescaManager.colaDispencer[0].transform.parent.gameObject.SetActive(true);
			tamarindFrescaManager.SetMainBeverageDispenser(2);
		}
        if (Global.IsTapasWatermelonFrescaUnlock != 0)
        {
            currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[9];//watermelon tap
            watermelonFrescaManager.colaDispencer[0].transform.parent.gameObject.SetActive(true);
            watermelonFrescaManager.SetMainBeverageDispenser(3);
        }


        // The plate upgrade level indexes plateChunk directly, and every object in that one chunk
        // is activated. For example, level 2 switches on plateChunk[2] only, and lower chunks are
        // not touched here.
        int currentPlateCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;//plate
        for (int i = 0; i < plateChunk[currentPlateCount].obj.Length; i++)
        {
            plateChunk[currentPlateCount].obj[i].SetActive(true);
        }

        // The ingredient upgrade indices map as follows: 0 calamari, 1 patatas bravas, 2 marinated
        // olive, 3 lemon slice, 4 chorizo, 5 padron pepper, 6 chilli aioli, 7 bechamel. Calamari,
        // olive and patatas bravas are always set up, while the rest wait for their unlock flags.
        int calamariCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
        for (int i = 0; i < calamariChunk[calamariCount].obj.Length; i++)
        {
            calamariChunk[calamariCount].obj[i].SetActive(true);
        }
		if (Global.IsTapasPadronPepperUnlock != 0)
		{
			int PadronPepperCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel;
			for (int i = 0; i < padronPepperChunk[PadronPepperCount].obj.Length; i++)
			{
				padronPepperChunk[PadronPepperCount].obj[i].SetActive(true);
			}
		}


        int marinatedOliveCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
        for (int i = 0; i < marinatedOliveChunk[marinatedOliveCount].obj.Length; i++)
        {
            marinatedOliveChunk[marinatedOliveCount].obj[i].SetActive(true);
        }
		if (Global.IsTapasLemonSliceUnlock != 0)
		{
			int lemonSliceCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel;
			for (int i = 0; i < lemonSliceChunk[lemonSliceCount].obj.Length; i++)
			{
				lemonSliceChunk[lemonSliceCount].obj[i].SetActive(true);
			}
		}
		if (Global.IsTapasBechamelSauceUnlock != 0)
		{
			int bechamelSauceCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel;
			for (int i = 0; i < bechamelSauceChunk[bechamelSauceCount].obj.Length; i++)
			{
				bechamelSauceChunk[bechamelSauceCount].obj[i].SetActive(true);
			}
		}
        int patatasBravasCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
        for (int i = 0; i < patatasBravasChunk[patatasBravasCount].obj.Length; i++)
        {
            patatasBravasChunk[patatasBravasCount].obj[i].SetActive(true);
        }
		if (Global.IsTapasChorizoUnlock != 0)
		{
			int chorizoCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel;
			for (int i = 0; i < chorizoChunk[chorizoCount].obj.Length; i++)
			{
				chorizoChunk[chorizoCount].obj[i].SetActive(true);
			}
		}
		if (Global.IsTapasChilliAioliUnlock != 0)
		{
			int chilliAioliCount = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel;
			for (int i = 0; i < chilliAioliChunk[chilliAioliCount].obj.Length; i++)
			{
				chilliAioliChunk[chilliAioliCount].obj[i].SetActive(true);
			}
		}
		// The food warmer opens as many storage slots as its capacity at the current level. Its
		// sprite is picked by capacity minus one, so capacity 3 uses foodWarmerSprites[2]. A
		// capacity of 0 would index -1.
		if (Global.isTapasFoodWormerUnlocked)
		{
			currentApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
			int applianceLevel = currentApplianceUpgrade.upgradeLevel;
			int currentPlateingAppliance = currentApplianceUpgrade.capacity[applianceLevel];
			for (int i = 0; i < currentPlateingAppliance; i++)
			{
				storage[i].gameObject.SetActive(true);
			}
			foodWarmerSpriteRendrer.sprite = foodWarmerSprites[currentPlateingAppliance-1];
		}
			
		// The integer arithmetic truncates before the result is assigned to the float. For
		// example, a 1080-pixel height gives 1080*7/200 = 37 on tablets and 1080*7/100 = 75
		// otherwise.
		if (Global.isTablet)
		{
			offsetY = Screen.height * 7 / 200;
		}
		else
		{
			offsetY = Screen.height * 7 / 100;
		}


	
		// This is called last, once every appliance and ingredient object above has been switched
		// on.
		ChangeItemSpriteAccordingToUpgradeLevel ();

           
	}

    /// <summary>
    /// Starts each dispenser whose parent object is active, so it relies on StartGameplay having
    /// activated them first. Pineapple, tamarind and watermelon also need their unlock flag, and
    /// their dispenser body (child 0) gets a sprite picked by the level of appliance 5, 8 or 9. The
    /// cucumber sprite is not changed here.
    /// </summary>
    public void StartPreparingMainBeverage()
    {
        if (cucumberFrescaManager.colaDispencer[0].transform.parent.gameObject.activeSelf)//cucumber
        {
            cucumberFrescaManager.colaDrop[0].gameObject.SetActive(true);
            cucumberFrescaManager.StartNow(0);
        }
        // The unlock flag is checked before activeSelf, so a locked dispenser is skipped even if
        // its parent was left active in the scene.
        if (Global.IsTapasPineappleFrescaUnlock != 0 && pineappleFrescaManager.colaDispencer[0].transform.parent.gameObject.activeSelf)
        {
            pineappleFrescaManager.colaDrop[0].gameObject.SetActive(true);
            pineappleFrescaManager.StartNow(1);
            int currentPineappleCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
            pineappleFrescaManager.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = pineappleFreskaDispenserSprite[currentPineappleCount];
        }
		if (Global.IsTapasTamarindFrescaUnlock != 0 && tamarindFrescaManager.colaDispencer[0].transform.parent.gameObject.activeSelf)
		{
			tamarindFrescaManager.colaDrop[0].gameObject.SetActive(true);
			tamarindFrescaManager.StartNow(2);
			int currentTamarindCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[8].upgradeLevel;
			tamarindFrescaManager.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = tamarindFreskaDispenserSprite[currentTamarindCount];
		}
        if (Global.IsTapasWatermelonFrescaUnlock != 0 && watermelonFrescaManager.colaDispencer[0].transform.parent.gameObject.activeSelf)
        {
            watermelonFrescaManager.colaDrop[0].gameObject.SetActive(true);
            watermelonFrescaManager.StartNow(3);
            int currentTamarindCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[9].upgradeLevel;
            watermelonFrescaManager.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = WatermelonFreskaDispenserSprite[currentTamarindCount];
        }
    }
	#region inputs
	/// <summary>
	/// Runs on each raise of MenuSystem.OnUpdate while the component is enabled. The body is empty,
	/// so each call does nothing.
	/// </summary>
	void TapasKitchenManagerUpdate()
	{
    }
    #endregion
}
