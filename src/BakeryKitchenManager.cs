/*
 * Runs the bakery kitchen scene as a singleton. At startup it unlocks plates, beverage dispensers
 * and ingredient chunk sets according to per-city upgrade levels and unlock flags. Per-frame work
 * runs through MenuSystem.OnUpdate rather than Unity's Update; the handler is subscribed in
 * OnEnable and removed in OnDisable. Awake registers the instance and checks item unlocks, then
 * Start sets the oven lights and, only in the in-game state, resets plate scale, calls
 * StartGameplay and starts the waffle timing coroutine. The per-frame handler resizes a newly
 * selected object and hides or restores the knife marker of the butter cream and glaze chunk sets.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public partial class BakeryKitchenManager : MonoBehaviour
{
    public Color normalColor;
    public Color burntColorBase;
    public Color burntColorButterCream;
    public Color burntColorGlaze;
    public Color burntColorRaspberry;
    public Color burntColorOrange;
    public Color burntColorCherry;
    public Color burntColorGems;
    public Sprite donutShadowSprite;
    public Sprite cupShadowSprite;

    public Vector3[] hotChocklateShadowPos;

    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    private Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;

    private float maxScaledSizeOfDeliveryItem = 0.5f;
    private Transform scaledPlatformPlate;
    /// <summary>
    /// Backing field for instance. Awake fills it only while it is empty, so the first manager to
    /// awaken keeps the slot.
    /// </summary>
    private static BakeryKitchenManager _instance;
    public Transform targetPosForCollectable;
    public InputType inputType;
    public GameObject pauseBtn;
    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;
    public Transform scoreDeductionPos;
    public GameObject resultScreen;
    public GameObject dustbin;
    Vector3 itemPos = new Vector3(0f, 0f, 0f);

    private bool isObjScaled;
    public float[] deliveryItemOrignalScale;

    /// <summary>
    /// Returns the cached manager, or searches the scene once with FindObjectOfType when nothing is
    /// cached yet. The search can still yield null if no manager exists, and that null result is
    /// stored too.
    /// </summary>
    public static BakeryKitchenManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<BakeryKitchenManager>();
            }
            return _instance;
        }
    }
    private float scaleOnDrag = 1.15f;
    /// <summary>
    /// Start applies this value to the x and y scale of every slab, keeping each slab's own z
    /// scale.
    /// </summary>
    private float platesOrignalScale = 1.05f;
    private float scaleOffset = 20f;
    public PizzaCheeseChunk[] butterCreamChunk;
    public PizzaOliveChunk[] glazeChunk;
    public PizzaJalapenoChunk[] strawberryChunk;
    public PizzaPepperoniChunk[] pineappleChunk;
    public PizzaPepperoniChunk[] cherryChunk;
    public PizzaPepperoniChunk[] kiwiChunk;
    public ProductSprite[] productSprite;
    public MainDishDeliverySprite[] mainDishDeliverySprite;
    public MainDishDeliverySprite[] burntSprite;
    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    public GameObject[] slabLock;
    public GameObject[] appetizerPlates;
    public Transform[] pizzaOven;
    public GameObject[] appetizerRaw;
    public GameObject[] squareCakeBase, roundCakeBase, butterCream, glaze, pineapple, strawberry, cherry, kiwi;
    public Sprite squareCakeBasePlate, mSquareCakeBasePlate;
    public Sprite roundCakeBasePlate, mRoundCakeBasePlate;
    public Sprite[] hotChocolateDeliverySprite, waffleDeliverySprite;
    public Sprite[] donutDeliverySprite;
    public Sprite[] squareCakeBaseSprite, mSquareCakeBaseSprite, roundCakeBaseSprite, mRoundCakeBaseSprite, squareCakeBaseCookedSprite, mSquareCakeBaseCookedSprite, roundCakeBaseCookedSprite, mRoundCakeBaseCookedSprite;
    public Sprite[] butterCreamSquareSprite, mButterCreamSquareSprite;
    public Sprite[] glazeSquareSprite, glazeSquareCookedSprite, mGlazeSquareSprite, mGlazeSquareCookedSprite;
    public Sprite[] strawberrySquareSprite;
    public Sprite[] pineappleSprite, roundPineappleSprite;
    public Sprite[] cherrySprite;
    public Sprite[] kiwiSprite, roundKiwiSprite;
    public Sprite[] butterCreamRoundSprite, mButterCreamRoundSprite;
    public Sprite[] glazeRoundSprite, glazeRoundCookedSprite, mGlazeRoundSprite, mGlazeRoundCookedSprite;
    public Sprite[] strawberryRoundSprite;
    public Sprite lButterCreamSquareSprite, lButterCreamRoundSprite;
    public Sprite squareCakeBurntSprite, roundCakeBurntSprite;
    public GameObject refillSpecialItem2;

    Vector3 mousePositionPressed;
    Vector3 mousePositionMoved;
    Vector3 mousePositionMoved1;

    float scaleX;
    float scaleY;
    public GameObject selectedObject;
    public GameObject itemSelected;
    public GameObject[] ovenRedLight;
    public GameObject[] ovenGreenLight;

    public bool isItemSelected;
    bool moved;
    bool shouldPlaySFX;
    bool matched;
    private bool canMatchWithCustomers;
    public BoxCollider donutTray;
    public RaycastHit hit1;
    bool shouldEnableKnife;
    /// <summary>
    /// The default of 50 is replaced in StartGameplay by three percent of the screen height.
    /// </summary>
    private float offsetY = 50f;
    /// <summary>
    /// Starts true so the first selected object gets resized. The update handler clears it after
    /// resizing once, so the resize is not repeated every frame while the object stays selected.
    /// </summary>
    private bool doScale = true;
    public bool shouldMove;
    public bool shouldEnable;
    bool checkWithPlate;
    /// <summary>
    /// One flag per entry, four in all.
    /// </summary>
    private bool[] isCakeBaking = new bool[4];
    Quaternion deliveryRotationForPizza;
    private bool wrongDelivery = true;
    bool isRefillButtonPressed;

    public GameObject[] hotChocolateForCheckMission;
    public GameObject[] waffleForCheckMission;
    int coinIndex = 4;
    Vector2 destinationPos = Vector2.zero;

    /// <summary>
    /// MenuSystem.instance must already exist here because its state is read. Item unlocks are
    /// checked only while the game is in the in-game state.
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

        Global.isTapped = false;
    }
    void OnEnable()
    {
        MenuSystem.OnUpdate += BakeryKitchenManagerUpdate;
    }

    void OnDisable()
    {
        MenuSystem.OnUpdate -= BakeryKitchenManagerUpdate;
    }

    void Start()
    {
        // Oven lights are set in every menu state, before the in-game check below.
        SetBakeryOvenOnOffLight();
        deliveryRotationForPizza = Quaternion.Euler(Vector3.zero);
        PlayerExperience.SetHUDValue();

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            // A zero or negative donut count shows the refill item, unless it is already active.
            if (Global.DonutCount <= 0 && !refillSpecialItem2.activeSelf)
            {
                refillSpecialItem2.SetActive(true);
            }
            for (int i = 0; i < slab.Length; i++)
            {
                slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
            }
            StartGameplay();
            StartCoroutine(CheckTimeForWafflePuttingOnTheTable());
        }
    }

    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();

        // The capacity at the current level of appliance upgrade 0 is the number of plates
        // unlocked from index 0. For example, a capacity of 3 hides locks 0, 1 and 2. slabLock
        // must hold at least that many entries.
        ApplianceUpgrade ingredientUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        int platesUpgrade = ingredientUpgrade.capacity[ingredientUpgrade.upgradeLevel];
        for (int i = 0; i < platesUpgrade; i++)
        {
            slabLock[i].SetActive(false);
        }
		if (Global.BakeryRoundCakeBaseUnlocked != 0) {

			ingredientUpgrade = UpgradeManager.applianceUpgradePerCity [Global.cityID].applianceUpgrade [1];
			platesUpgrade = ingredientUpgrade.capacity [ingredientUpgrade.upgradeLevel];
			// The loop starts at 3, so this capacity acts as an exclusive upper index rather than
			// a count. A capacity of 5 unlocks slabs 3 and 4, and a capacity of 3 or less unlocks
			// none.
			for (int i = 3; i < platesUpgrade; i++) {
				slabLock [i].SetActive (false);
			}
		}

        // Appliance upgrade 4 sets how many beverage dispensers are used. Each one is shown by
        // activating the parent of its colaDispencer entry and is then configured through
        // SetMainBeverageDispenser.
        ApplianceUpgrade ingredientUpgrade1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int hotChocolateGridUpgrade = ingredientUpgrade1.capacity[ingredientUpgrade1.upgradeLevel];
        for (int i = 0; i < hotChocolateGridUpgrade; i++)
        {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }

        // The upgrade level of ingredient 2 selects which butter cream chunk set is shown, and
        // every object in that set is activated. Butter cream has no unlock check, so it is always
        // set up.
        for (int i = 0; i < butterCreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; i++)
        {
            butterCreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[i].SetActive(true);
        }
		if (Global.BakeryGlazeUnlocked != 0) {
			for (int i = 0; i < glazeChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel].obj.Length; i++) {
				glazeChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [3].upgradeLevel].obj [i].SetActive (true);
			}
		}
		if (Global.BakeryStrawberryUnlocked != 0) {
			// The sprite renderer on the parent of chunk set 0's first object is switched on. Then
			// the set chosen by ingredient 4's upgrade level is activated. The pineapple, cherry
			// and kiwi blocks below follow the same pattern with ingredients 5, 6 and 7.
			strawberryChunk [0].obj [0].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			for (int i = 0; i < strawberryChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel].obj.Length; i++) {
				strawberryChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [4].upgradeLevel].obj [i].SetActive (true);
			}
		}
		if (Global.BakeryPineappleUnlocked != 0) {
			pineappleChunk [0].obj [0].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			for (int i = 0; i < pineappleChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel].obj.Length; i++) {
				pineappleChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [5].upgradeLevel].obj [i].SetActive (true);
			}
		}
		if (Global.BakeryCherryUnlocked != 0) {
			cherryChunk [0].obj [0].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			for (int i = 0; i < cherryChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel].obj.Length; i++) {
				cherryChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [6].upgradeLevel].obj [i].SetActive (true);
			}
		}
		if (Global.BakeryKiwiUnlocked != 0) {
			kiwiChunk [0].obj [0].transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
			for (int i = 0; i < kiwiChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [7].upgradeLevel].obj.Length; i++) {
				kiwiChunk [UpgradeManager.ingredientUpgardePerCity [Global.cityID].ingredientUpgrade [7].upgradeLevel].obj [i].SetActive (true);
			}
		}

        // The product and the division are done in integers before the result is stored as a
        // float. For example, a height of 1080 gives 3240 / 100 = 32, not 32.4.
        offsetY = Screen.height * 3 / 100;
    }

    /// <summary>
    /// Subscribed to MenuSystem.OnUpdate. Because the object is matched by name substrings, it can
    /// fall into several branches below. Each later branch assigns an absolute scale that overrides
    /// earlier ones, so the order of the branches decides the final size.
    /// </summary>
    void BakeryKitchenManagerUpdate()
    {
        if (selectedObject != null)
        {
            if (doScale)
            {
                doScale = false;
                float scaleToApply = 1.5f;
                // Anything that is not an ingredient, main beverage or special item is enlarged by
                // 1.5 on x and y. For example, a scale of 1.05 becomes 1.575.
                if (!(selectedObject.name.Contains("Ingredient") || selectedObject.name.Contains("Main Beverage") || selectedObject.name.Contains("SpecialItem")))
                {
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaleToApply, selectedObject.transform.localScale.y * scaleToApply, selectedObject.transform.localScale.z);
                }
                // Objects named exactly "Item" or "Item(Clone)" replace that relative enlargement
                // with a fixed 1.1.
                if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
                {
                    selectedObject.transform.localScale = new Vector3(1.1f, 1.1f, 1f);
                }
                // Butter cream and glaze are dragged at unit scale. Setting the knife flag lets
                // the release branch below restore the marker that is hidden here, which is object
                // 2 of the chunk set for the current upgrade level.
                if (selectedObject.name.Contains("ButterCream") || selectedObject.name.Contains("Glaze"))
                {
                    selectedObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    shouldEnableKnife = true;
                    if (selectedObject.name.Contains("ButterCream"))
                    {
                        int id = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
                        if (butterCreamChunk[id].obj[2].activeSelf)
                        {
                            butterCreamChunk[id].obj[2].SetActive(false);
                        }
                    }
                    else if (selectedObject.name.Contains("Glaze"))
                    {
                        int id = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel;
                        if (glazeChunk[id].obj[2].activeSelf)
                        {
                            glazeChunk[id].obj[2].SetActive(false);
                        }
                    }
                }
                // The dragged appetizer is shown with the waffle delivery sprite for the current
                // level of product upgrade 1.
                if (selectedObject.name.Contains("Appetizer"))
                {
                    selectedObject.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
                    selectedObject.GetComponent<SpriteRenderer>().sprite = waffleDeliverySprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel];
                }
                if (selectedObject.name.Contains("Main Beverage"))
                {
                    selectedObject.transform.localScale = new Vector3(1.25f, 1.25f, 1f);
                }
                if (selectedObject.name.Contains("SpecialItem"))
                {
                    selectedObject.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
                }
            }
        }
        else if (selectedObject == null)
        {
            // The flag is cleared at once, so the markers are restored only on the first frame
            // after the object is released, not on every empty frame.
            if (shouldEnableKnife)
            {
                shouldEnableKnife = false;
                int index = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
                int index1 = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel;
                // Both knife markers (the glaze one only while glaze is unlocked) are restored on
                // release whichever one was dragged, because this branch does not record which one
                // was picked up; the current upgrade levels pick the same chunk set that was hidden
                // on pick-up.
                if (Global.BakeryGlazeUnlocked != 0 && !glazeChunk[index1].obj[2].activeSelf)
                {
                    glazeChunk[index1].obj[2].SetActive(true);
                }
                if (!butterCreamChunk[index].obj[2].activeSelf)
                {
                    butterCreamChunk[index].obj[2].SetActive(true);
                }
            }
        }
    }
}
