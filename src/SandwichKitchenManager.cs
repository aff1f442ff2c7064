/*
 * Sets up and drives the sandwich kitchen scene as a Unity component that other scripts reach
 * through a lazily found singleton. Awake registers the instance and, in the in-game state, checks
 * item unlocks for the current level; Start then refreshes the HUD and, in that state, runs
 * StartGameplay. StartGameplay turns on as many slabs, grill pans and cola dispensers as each
 * appliance's upgrade level allows for the current city, shows the ingredient chunks for each
 * unlocked ingredient, and sizes the vertical drag offset from the screen height. While enabled,
 * the per-frame handler hooked onto MenuSystem.OnUpdate enlarges the selected object once, using
 * the doScale flag to stop it from growing again.
 */
#region Using Directives

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
#endregion

public partial class SandwichKitchenManager : MonoBehaviour
{
    //FirstPerson scaleOFFset
    public float sandwich_Item_CountOffSet;

    public float[] sandwich_Item_OffsetForY;
    public float[] sandwich_Item_OffsetForX;

    //Sprites
    public Sprite basePlateSprite;

    public Sprite colaCupShadow;
    //FPP
    public GameObject basePlateObj;

    private Transform customerScaledObj;

    public ScaleCustomers[] scaleCustomers;

    private ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();

    private Transform scaledPlatformPlate;

    private static SandwichKitchenManager _instance;
    public Transform targetPosForCollectable;

    #region For Burnt Colors
    public Color normalColor;
    public Color burntColorBread;
    public Color burntColorCheese;
    public Color burntColorAvocado;
    public Color burntColorTomato;
    public Color burntColorLettuce;
    public Color burntColorHam;
    public Color burntColorOnion;
    #endregion
    public InputType inputType;

    private float maxScaledSizeOfDeliveryItem = 0.15f;

    public ItemPosition itemPosition;

    public GameObject pauseBtn;
    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;

    public GameObject resultScreen;

    public GameObject selectedObject;

    public GameObject itemSelected;

    public GameObject dustbin;

    private bool isObjScaled;

    public float[] deliveryItemOrignalScale;
    public float deleiverItemOrginalScaleBottol;

    public IngredientChunk[] breadChunk;
    public IngredientChunk[] cheeseChunk;
    public IngredientChunk[] avocadoChunk;
    public IngredientChunk[] tomatoChunk;
    public IngredientChunk[] lettuceChunk;
    public IngredientChunk[] hamChunk;
    public IngredientChunk[] onionChunk;

    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    public GameObject[] slabLock;
    public GameObject[] appetizerPlates;

    //Frying Pan
    public Transform[] fryingPan;

    public Transform[] fryingPanLock;
    public Transform fryingPanParentObj;
    public GameObject[] appetizerRaw;

    //WithIngredients
    public GameObject[] cheese;

    public GameObject[] avocado;
    public GameObject[] tomato;
    public GameObject[] lettuce;
    public GameObject[] ham;
    public GameObject[] onion;
    public Sprite[] soupDeliverySprite;
    public Sprite[] colaDeliverySprite;
    public Sprite[] cookiesDeliverySprite;

    //RefillSpecialItem
    public GameObject refillSpecialItem;

    public GameObject soupPot;

    public Sprite[] grillSprites;

    public Sprite[] breadSprites;

    public Sprite[] breadSpritesCooked;

    public Sprite[] breadSpritesBurnt;

    public Sprite[] downBreadSprites;

    public Sprite[] downBreadSpritesCooked;

    public Sprite[] downBreadSpritesBurnt;

    public Sprite[] cheeseSprites;

    public Sprite[] cheeseSpritesCooked;

    public Sprite[] cheeseSpritesBurnt;

    public Sprite[] avocadoSprites;
    public Sprite[] avocadoSpritesCooked;
    public Sprite[] avocadoSpritesBurnt;
    public Sprite[] tomatoSprites;
    public Sprite[] tomatoSpritesCooked;
    public Sprite[] tomatoSpritesBurnt;
    public Sprite[] lettuceSprites;
    public Sprite[] lettuceSpritesCooked;

    public Sprite[] lettuceSpritesBurnt;

    public Sprite[] hamSprites;
    public Sprite[] hamSpritesCooked;
    public Sprite[] hamSpritesBurnt;
    public Sprite[] onionSprites;
    public Sprite[] onionSpritesCooked;
    public Sprite[] onionSpritesBurnt;

    private Vector3 itemPos;
    private Vector3 mousePositionPressed;
    private Vector3 mousePositionMoved;
    private Vector3 mousePositionMoved1;
    private float scaleOnDrag = 1.15f;
    private float platesOrignalScale = 1f;
    private float platesOrignalScale1 = 0.9f;
    private float scaleOffset = 20f;
    /// <summary>
    /// Stays at 50 only when Start skips gameplay setup; StartGameplay replaces it with a share of
    /// the screen height.
    /// </summary>
    private float offsetY = 50f;
    private float scaleX;
    private float scaleY;
    public bool isItemSelected;
    private bool moved;
    /// <summary>
    /// While true, the next update that finds a selected object scales it and sets this to false,
    /// so the scale is applied once and not compounded frame after frame.
    /// </summary>
    private bool doScale = true;

    private bool matched;

    private bool canMatchWithCustomers;

    /// <summary>
    /// The sandwiches by what is on the bread: the keys are the ingredient IDs in ascending order,
    /// each followed by a comma (bread 28, cheese 29, avocado 30, tomato 31, lettuce 32, ham 33,
    /// onion 34), so bread with cheese, "28,29,", is 133 and with cheese and avocado, "28,29,30,",
    /// is 140. The cheese sandwiches (all 32 ways to fill it with cheese) are the IDs CheckProduct
    /// counts as such. Bread alone and the fillings this table lacks make no sandwich.
    /// </summary>
    public IDictionary<string, int> productIDsDictionary = new Dictionary<string, int>()
    {
      {
        "28,29,",
        133
      },
      {
        "28,30,",
        134
      },
      {
        "28,31,",
        135
      },
      {
        "28,29,31,",
        136
      },
      {
        "28,29,32,",
        137
      },
      {
        "28,29,33,",
        138
      },
      {
        "28,29,34,",
        139
      },
      {
        "28,29,30,",
        140
      },
      {
        "28,32,",
        141
      },
      {
        "28,33,",
        142
      },
      {
        "28,34,",
        143
      },
      {
        "28,30,31,",
        144
      },
      {
        "28,30,32,",
        145
      },
      {
        "28,30,33,",
        146
      },
      {
        "28,30,34,",
        147
      },
      {
        "28,29,30,31,",
        148
      },
      {
        "28,29,30,32,",
        149
      },
      {
        "28,29,30,33,",
        150
      },
      {
        "28,29,30,34,",
        151
      },
      {
        "28,29,31,32,",
        152
      },
      {
        "28,29,31,33,",
        153
      },
      {
        "28,29,31,34,",
        154
      },
      {
        "28,29,32,33,",
        155
      },
      {
        "28,29,32,34,",
        156
      },
      {
        "28,29,33,34,",
        157
      },
      {
        "28,31,32,",
        158
      },
      {
        "28,31,33,",
        159
      },
      {
        "28,31,34,",
        160
      },
      {
        "28,32,33,",
        161
      },
      {
        "28,32,34,",
        162
      },
      {
        "28,33,34,",
        163
      },
      {
        "28,30,31,32,",
        164
      },
      {
        "28,30,31,33,",
        165
      },
      {
        "28,30,31,34,",
        166
      },
      {
        "28,29,30,31,32,",
        167
      },
      {
        "28,30,32,33,",
        168
      },
      {
        "28,30,32,34,",
        169
      },
      {
        "28,29,30,31,33,",
        170
      },
      {
        "28,29,30,31,34,",
        171
      },
      {
        "28,29,30,32,33,",
        172
      },
      {
        "28,29,30,32,34,",
        173
      },
      {
        "28,29,30,33,34,",
        174
      },
      {
        "28,29,31,32,33,",
        175
      },
      {
        "28,29,31,32,34,",
        176
      },
      {
        "28,29,31,33,34,",
        177
      },
      {
        "28,29,32,33,34,",
        178
      },
      {
        "28,29,30,31,32,33,",
        179
      },
      {
        "28,29,30,31,32,34,",
        180
      },
      {
        "28,29,30,31,33,34,",
        181
      },
      {
        "28,29,30,32,33,34,",
        182
      },
      {
        "28,30,33,34,",
        183
      },
      {
        "28,29,31,32,33,34,",
        184
      },
      {
        "28,29,30,31,32,33,34,",
        185
      }
    };

    public BoxCollider cookiesTray;

    public RaycastHit hit1;

    private bool wrongDelivery = true;

    public bool shouldMove;

    private bool playPlatePutDownSound;

    private bool checkWithPlate;

    private bool isRefillButtonPressed;
    private bool shouldPlaySFX;
    private int coinIndex;
    private float coinPickStartTime;

    private Vector2 destinationPos = Vector2.zero;
    private int counterForEmptyGrill = 0;
    #region SINGLETON
    /// <summary>
    /// Falls back to a scene search when Awake has not yet stored an instance, so callers that run
    /// before this object's Awake still get it.
    /// </summary>
    public static SandwichKitchenManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<SandwichKitchenManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {

        // Only the first instance to wake is stored; a later one leaves the stored reference
        // unchanged.
        if (_instance == null)
        {
            _instance = this;
        }
        // Unlock checks and gameplay setup only run in the in-game state, so this scene can sit
        // behind other menu states without starting a level.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber); 
        }
        // The grill parent is turned on whatever the state, and StartGameplay later swaps its
        // sprite for the grill upgrade level.
        fryingPanParentObj.gameObject.SetActive(true);
        Global.isTapped = false;
    }
    #endregion
    /// <summary>
    /// The update handler rides on MenuSystem's static event, not Unity's Update, so it runs only
    /// while this component is enabled. Unsubscribing in OnDisable keeps the static event from
    /// calling a disabled or destroyed manager.
    /// </summary>
    void OnEnable()
    {
        MenuSystem.OnUpdate += SandwichKitchenManagerUpdate;
    }

    private void OnDisable()
    {
        MenuSystem.OnUpdate -= SandwichKitchenManagerUpdate;
    }

    // Use this for initialization
    private void Start()
    {
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            // The refill offer for the special item appears only when the cookie count is zero or
            // below and the offer is not already on screen.
            if (Global.CookiesCount <= 0 && !refillSpecialItem.activeSelf)
            {
                refillSpecialItem.SetActive(true);
            }
            StartGameplay();
        }
        // Recorded in every state, not just gameplay, so timing for coin pickup starts from scene
        // start.
        coinPickStartTime = Time.time;
    }

    private void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();
        // Appliance upgrade slot 2 is read as the slab. Its capacity array, indexed by the current
        // upgrade level, gives how many slabs to show. With capacities {2,3,4} at level 1, slabs 0
        // to 2 are shown, tinted fully white and unlocked. The slab and slabLock arrays must be at
        // least that long.
        ApplianceUpgrade slabApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        int slabLevel = slabApplianceUpgrade.capacity[slabApplianceUpgrade.upgradeLevel];
        for (int i = 0; i < slabLevel; i++)
        {
            slab[i].gameObject.SetActive(true);
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);
        }
        // Slot 1 is the grill. Its upgrade level picks both the grill sprite and, through
        // capacity, how many pans appear and lose their lock, so grillSprites needs an entry for
        // every level.
        ApplianceUpgrade fryingPanApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
        int fryingPanLevel = fryingPanApplianceUpgrade.capacity[fryingPanApplianceUpgrade.upgradeLevel];
        fryingPanParentObj.GetComponent<SpriteRenderer>().sprite = grillSprites[fryingPanApplianceUpgrade.upgradeLevel];
        for (int i = 0; i < fryingPanLevel; i++)
        {
            fryingPan[i].gameObject.SetActive(true);
            fryingPanLock[i].gameObject.SetActive(false);
        }

        // Slot 0 is the cola dispenser. Each active dispenser's parent is shown before
        // BeverageManager sets it up as a main beverage dispenser.
        ApplianceUpgrade colaApplianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        int colaDispenserLevel = colaApplianceUpgrade.capacity[colaApplianceUpgrade.upgradeLevel];
        for (int i = 0; i < colaDispenserLevel; i++)
        {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }
        // Ingredient upgrade slots follow the ingredient order: 0 bread, 1 cheese, 2 avocado, 3
        // tomato, 4 lettuce, 5 ham, 6 onion. The upgrade level picks one chunk set, and every
        // object in that set is activated. Bread and cheese are always shown; the rest need their
        // unlock flag to be non-zero.
        for (int i = 0; i < breadChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; i++)
        {
            breadChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[i].SetActive(true);
        }
        for (int i = 0; i < cheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++)
        {
            cheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[i].SetActive(true);
        }
        if (Global.SandwichAvocadoUnlocked != 0)
        {
            for (int i = 0; i < avocadoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; i++)
            {
                avocadoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[i].SetActive(true);
            }
        }
        if (Global.SandwichTomatoUnlocked != 0)
        {
            for (int i = 0; i < tomatoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++)
            {
                tomatoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive(true);
            }
        }

        // Ham and onion are set up before lettuce here. Each block is independent, so the order
        // has no effect.
        if (Global.SandwichHamUnlocked != 0)
        {
            for (int i = 0; i < hamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++)
            {
                hamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive(true);
            }
        }

        if (Global.SandwichOnionUnlocked != 0)
        {
            for (int i = 0; i < onionChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj.Length; i++)
            {
                onionChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj[i].SetActive(true);
            }
        }

        if (Global.SandwichLettuceUnlocked != 0)
        {
            for (int i = 0; i < lettuceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++)
            {
                lettuceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive(true);
            }
        }

        // The offset uses integer arithmetic before it becomes a float. At a screen height of
        // 1080, a tablet gets 7560 / 200 = 37 (37.8 truncated) and a phone gets 7560 / 100 = 75.
        if (Global.isTablet)
        {
            offsetY = Screen.height * 7 / 200;
        }
        else
        {
            offsetY = Screen.height * 7 / 100;
        }
        ChangeItemSpriteAccordingToUpgradeLevel();
    }

    /// <summary>
    /// Picks a scale from the selected object's name. The plain "Item" object, in either its scene
    /// or cloned form, gets a fixed 1.3 in x and y with z reset to 1. Other objects are scaled by a
    /// factor of their current size, which is why the doScale guard matters.
    /// </summary>
    void SandwichKitchenManagerUpdate()
    {
        if (selectedObject != null && doScale == true)
        {
            doScale = false;
            float scaleForNormalItem = 1.15f;
            float scaleForSpecialItem = 1.75f;
            float scaleForVeryLargeSizeItem = 2.5f;
            if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)"))
            {
                selectedObject.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
            }
            else if (!selectedObject.name.Contains("Quesadilla" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel) && !selectedObject.name.Equals("Item") && !selectedObject.name.Equals("Item(Clone)"))
            {

                // Main beverages get a fixed 1.2 in x and y, keeping their z, whatever the cola
                // product upgrade level.
                if (selectedObject.name.Contains("Main Beverage"))
                {
                    int upgrade = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
                    if (upgrade != 3)
                    {
                        selectedObject.transform.localScale = new Vector3(1.2f, 1.2f, selectedObject.transform.localScale.z);
                    }
                    else
                    {
                        selectedObject.transform.localScale = new Vector3(1.2f, 1.2f, selectedObject.transform.localScale.z);
                    }
                }
                else if (!selectedObject.name.Contains("Appetizer") && !selectedObject.name.Contains("SpecialItem2"))
                {
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaleForSpecialItem, selectedObject.transform.localScale.y * scaleForSpecialItem, selectedObject.transform.localScale.z);
                }
                else if (!selectedObject.name.Contains("SourCream") && !selectedObject.name.Contains("Salad") && !selectedObject.name.Contains("Rice"))
                {
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaleForNormalItem, selectedObject.transform.localScale.y * scaleForNormalItem, selectedObject.transform.localScale.z);
                }
                else
                {
                    selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaleForVeryLargeSizeItem, selectedObject.transform.localScale.y * scaleForVeryLargeSizeItem, selectedObject.transform.localScale.z);
                }
            }
        }
    }
}
