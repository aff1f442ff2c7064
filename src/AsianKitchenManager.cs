/*
 * Sets up and drives the Asian kitchen scene in a Unity game through a lazily found singleton.
 * Awake shows either the auto cooker or the manual frying pans, depending on a global flag. Start
 * then runs gameplay setup only in the in-game state: it enables slabs, pans, beverage dispensers
 * and ingredient chunks to match the current city's appliance and ingredient upgrade levels. While
 * enabled, the manager listens to MenuSystem.OnUpdate, where it enlarges a newly selected object
 * once, by an amount chosen from its name. The remaining fields hold drag state, sprite tables and
 * the lookup from appetiser ingredient combinations to product ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public partial class AsianKitchenManager : MonoBehaviour
{
    Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;

    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    Transform scaledPlatformPlate;

    bool isRefillButtonPressed = false;

    float maxScaledSizeOfDeliveryItem = 0.15f;

    public Transform targetPosForCollectable;

    #region Singletone

    /// <summary>
    /// Returns the cached instance; when none is cached it searches the scene with FindObjectOfType
    /// and caches that result, which stays null if no manager exists.
    /// </summary>
    public static AsianKitchenManager instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<AsianKitchenManager>();

            return _instance;
        }
    }

    private static AsianKitchenManager _instance;

    /// <summary>
    /// Assigns _instance only when nothing is cached yet, so a second manager never replaces the
    /// first one found or awakened.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
            _instance = this;

        // Item unlocking for the current level is checked only when the menu system reports the
        // in-game state.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
        }

        // With the auto cooker, the frying pan parent and every cookable ingredient are hidden and
        // the cooker is shown. Without it, only the pan parent is shown, and the cooker and
        // cookables keep whatever active state the scene gave them.
        if (Global.isAutoCookerEnabledForAsian)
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
        Global.isTapped = false;
    }

    #endregion Singletone

    public InputType inputType;
    public GameObject pauseBtn;
    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;
    public GameObject resultScreen;

    #region Variables

    /// <summary>
    /// When selectedObject becomes non-null while doScale is true, the next OnUpdate callback
    /// enlarges it once.
    /// </summary>
    public GameObject selectedObject = null, itemSelected;
    public GameObject dustbin;
    public Transform[] storage;
    public GameObject[] storageParticle;

    Vector3 itemPos = new Vector3(0f, 0f, 0f);
    Vector3 mousePositionPressed;
    Vector3 mousePositionMoved;
    Vector3 mousePositionMoved1;

    float scaleOnDrag = 1.15f;
    float platesOrignalScale = 1f;
    float scaleOffset = 20f;

    float offsetY = 50f;
    float scaleX;
    float scaleY;

    public bool isItemSelected;
    bool moved = false;

    bool doScale = true;
    bool matched = false;
    bool canMatchWithCustomers = false;

    public Sprite[] foodWarmerSprites;
    public SpriteRenderer foodWarmerSpriteRendrer;

    bool isObjScaled;

    #region Appetiser Combinations

    /// <summary>
    /// Keys are ascending ingredient indices, each followed by a comma, including the last one. For
    /// example, ingredients 0, 1 and 3 give "0,1,3," which maps to product 5. A key built in
    /// another order or without the trailing comma has no entry.
    /// </summary>
    public IDictionary<string, int> productIDsDictionary = new Dictionary<string, int>
    {
        {"0,", 0},
        {"0,1,", 1},
        {"0,2,", 2},
        {"0,3,", 3},
        {"0,1,2,", 4},
        {"0,1,3,", 5},
        {"0,2,3,", 6},
        {"0,1,2,3,", 7},
        {"4,", 8},
        {"4,5,", 9},
        {"4,6,", 10},
        {"4,5,6,", 11}
    };

    #endregion Appetiser Combinations

    public float[] deliveryItemOrignalScale;

    #region Fryingpan Ingredient Combinations

    /// <summary>
    /// Indexed by the ingredient's upgrade level; the auto cooker path shows sprite[0] of the entry
    /// for that level.
    /// </summary>
    public FryingPanIngredientsCombinations[] fryingPanTofuCombination;
    public FryingPanIngredientsCombinations[] fryingPanFishCombination;
    public FryingPanIngredientsCombinations[] fryingPanSteakCombination;

    #endregion Fryingpan Ingredient Combinations

    #region PreparingAreaIngredientsData

    /// <summary>
    /// Each array is indexed by an upgrade level, and every object in that entry's obj list is
    /// enabled in StartGameplay. Objects of other levels are left untouched.
    /// </summary>
    public IngredientChunk[] plateChunk;
    public IngredientChunk[] noodlesChunk;
    public IngredientChunk[] soyGravyChunk;
    public IngredientChunk[] bokChoyChunk;
    public IngredientChunk[] tofuChunk;
    public IngredientChunk[] fishChunk;
    public IngredientChunk[] steakChunk;

    #endregion PreparingAreaIngredientsData

    public MainDishDeliverySprite[] mainDishDeliverySprite;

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

    public GameObject[] appetizerRaw;

    public GameObject[] bokChoy;
    public GameObject[] soyGravy;
    public GameObject[] noodles;

    public GameObject[] teaPotObj;
    public Sprite[] teaPotSprites;

    public Sprite[] dumplingDelivarySprite;
    public Sprite[] greenTeaDeliverySprite;
    public Sprite[] puddingDeliverySprite;

    public GameObject refillSpecialItem;

    public GameObject stewPot;

    public Sprite[] plateSprites;
    public Sprite[] tofuSprites;
    public Sprite[] fishSprites;
    public Sprite[] steakSprites;
    public Sprite[] bokchoySprites;
    public Sprite[] soygravySprites;
    public Sprite[] noodlesSprites;

    public Sprite shadow;

    public BoxCollider puddingTray;

    #endregion Variables

    public RaycastHit hit1;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable stops the update callback from reaching a
    /// disabled or destroyed manager.
    /// </summary>
    private void OnEnable()
    {
        MenuSystem.OnUpdate += AsianKitchenManagerUpdate;
    }

    private void OnDisable()
    {
        MenuSystem.OnUpdate -= AsianKitchenManagerUpdate;
    }

    /// <summary>
    /// The HUD value is set on every Start, but gameplay setup runs only in the in-game state.
    /// </summary>
    void Start()
    {
        PlayerExperience.SetHUDValue();

        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
    }

    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();

        // Capacity is read at the current upgrade level, and that many slabs from index 0 are
        // shown, tinted opaque white and unlocked. For example, capacity 3 enables slabs 0 to 2,
        // so slab and slabLock need at least as many entries as the largest capacity.
        ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.Slab];
        int slabCapacity = au.capacity[au.upgradeLevel];

        for (int i = 0; i < slabCapacity; i++)
        {
            slab[i].gameObject.SetActive(true);
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);
        }

        // Pans share one array by range: indices 0 to 3 belong to the FishTofuPan appliance, 4 to
        // 7 to TofuFuriPan, and 8 onward to SteakPan. The same base offset is added to each
        // capacity and to each sprite index.
        if (!Global.isAutoCookerEnabledForAsian)
        {
            au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.FishTofuPan];// Fish
            int tofuFryingPanCapacity = au.capacity[au.upgradeLevel];

            for (int i = 0; i < tofuFryingPanCapacity; i++)
            {
                fryingPan[i].gameObject.SetActive(true);
                fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.FishTofuPan].upgradeLevel];
            }

            // Runs only when Global.FishUnlocked is nonzero. For example, a capacity of 2 at
            // upgrade level 1 enables pans 4 and 5, both using fryingPanSprites[5].
            if (Global.FishUnlocked != 0)// Tofu
            {
                au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.TofuFuriPan];
                int tofufuriFryingPanCapacity = au.capacity[au.upgradeLevel];
                tofufuriFryingPanCapacity += 4;// FISH

                for (int i = 4; i < tofufuriFryingPanCapacity; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[4 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.TofuFuriPan].upgradeLevel];
                }
            }

            // Runs only when Global.SteakUnlocked is nonzero; capacity 3 at level 0 enables pans 8
            // to 10 with fryingPanSprites[8].
            if (Global.SteakUnlocked != 0)//Steak
            {
                au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.SteakPan];
                int steakFryingPanCapacity = au.capacity[au.upgradeLevel];
                steakFryingPanCapacity += 8;// FISH & TOFU

                for (int i = 8; i < steakFryingPanCapacity; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[8 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.SteakPan].upgradeLevel];
                }
            }
        }
        else
        {
            // For each of the three auto cooker pans, the first child's sprite becomes the first
            // sprite of that ingredient's combination at its current upgrade level.
            int tofuUpLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Tofu].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanAsian.tofuPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanTofuCombination[tofuUpLevel].sprite[0];
            int fishUpLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Fish].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanAsian.fishPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanFishCombination[fishUpLevel].sprite[0];
            int steakUpLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Steak].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanAsian.steakPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanSteakCombination[steakUpLevel].sprite[0];

        }

        // Each of the first capacity dispensers gets its parent activated, its tea pot sprite
        // swapped to match the beverage upgrade level when it has a SpriteRenderer, and is then
        // registered through SetMainBeverageDispenser.
        ApplianceUpgrade bu = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.Beverage];
        int beveragedispenser = bu.capacity[bu.upgradeLevel];
        int beverageUpLevel = bu.upgradeLevel;

        for (int i = 0; i < beveragedispenser; i++)
        {
            //beverage color change perches distribution on upgrade
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            //for cupboard 
            if (teaPotObj[i].GetComponent<SpriteRenderer>())
            {
                teaPotObj[i].GetComponent<SpriteRenderer>().sprite = teaPotSprites[beverageUpLevel];
            }
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }

        #region Ingredient chunk set

        // Chunk entries are chosen by upgrade level, and the level lookup is repeated on every
        // iteration. Plate, tofu, noodles and bok choy chunks are always enabled, while fish,
        // steak and soy gravy chunks depend on their global flags being nonzero.
        for (int i = 0; i < plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.Plate].upgradeLevel].obj.Length; i++)//Plate ingredient chunk set
        {
            plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[(int)ApplianceType.Plate].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < tofuChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Tofu].upgradeLevel].obj.Length; i++)//Tofu ingredient chunk set
        {
            tofuChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Tofu].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < noodlesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Noodles].upgradeLevel].obj.Length; i++)
        {
            noodlesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Noodles].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < bokChoyChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.BokChoy].upgradeLevel].obj.Length; i++)
        {
            bokChoyChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.BokChoy].upgradeLevel].obj[i].SetActive(true);
        }

        if (Global.FishUnlocked != 0)//Fish ingredient chunk set
        {
            for (int i = 0; i < fishChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Fish].upgradeLevel].obj.Length; i++)
            {
                fishChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Fish].upgradeLevel].obj[i].SetActive(true);
            }
        }

        if (Global.SteakUnlocked != 0)//Steak ingredient chunk set
        {
            for (int i = 0; i < steakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Steak].upgradeLevel].obj.Length; i++)
            {
                steakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Steak].upgradeLevel].obj[i].SetActive(true);
            }
        }

        if (Global.SoyGravy != 0)//soyGravy ingredient chunk set
        {
            for (int i = 0; i < soyGravyChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Soygravy].upgradeLevel].obj.Length; i++)
            {
                soyGravyChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientType.Soygravy].upgradeLevel].obj[i].SetActive(true);
            }
        }
        #endregion Ingredient chunk set

        // Screen.height is an int, so the division truncates. For example, a height of 1080 gives
        // 1080*7/200 = 37 on tablets and 1080*7/100 = 75 otherwise. Until this runs, offsetY keeps
        // its initial 50.
        if (Global.isTablet)
        {
            offsetY = Screen.height * 7 / 200;
        }
        else
        {
            offsetY = Screen.height * 7 / 100;
        }
    }

    /// <summary>
    /// Clearing doScale before scaling makes the enlargement happen once per selection until
    /// doScale is set true again.
    /// </summary>
    void AsianKitchenManagerUpdate()
    {
        if (selectedObject != null && doScale)
        {
            doScale = false;

            float scaledValue2 = 1.2f, scaledValue3 = 1.6f, scaledValue4 = 1.8f;

            // Name checks run in order, so the first match wins. SpecialItem2 and Appetizer
            // multiply x and y by 1.2, and BokChoy, SoyGravy, Noodles and Beverage by 1.8.
            // Anything else gets 0.3 added, so a scale of (0.5, 0.5) becomes (0.8, 0.8). The z
            // scale is never changed.
            if (selectedObject.name.Contains("SpecialItem2"))
            {
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaledValue2, selectedObject.transform.localScale.y * scaledValue2, selectedObject.transform.localScale.z);
            }
            else if (selectedObject.name.Contains("Appetizer"))
            {
                // Appetizers also get a fixed -25 degree z rotation while selected.
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaledValue2, selectedObject.transform.localScale.y * scaledValue2, selectedObject.transform.localScale.z);
                selectedObject.transform.localRotation = Quaternion.Euler(selectedObject.transform.localRotation.x, selectedObject.transform.localRotation.y, -25f);
            }
            else if ((selectedObject.name.Contains("BokChoy")) || (selectedObject.name.Contains("SoyGravy")) || (selectedObject.name.Contains("Noodles")) || (selectedObject.name.Contains("Beverage")))
            {
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scaledValue4, selectedObject.transform.localScale.y * scaledValue4, selectedObject.transform.localScale.z);
            }
            else
            {
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x + 0.3f, selectedObject.transform.localScale.y + 0.3f, selectedObject.transform.localScale.z);
            }
        }
    }

    #region Collecting coin

    int coinIndex = -1;
    Vector2 destinationPos = Vector2.zero;

    #endregion Collecting coin

    #region Item pos Casting

    bool checkWithPlate;

    bool playPlatePutDownSound = false;

    #region Check Wrong Delivery

    bool wrongDelivery = true;

    #endregion Check Wrong Delivery

    bool shouldPlaySFX;

    #endregion Item pos Casting
    public bool shouldMove = false;

    #region MissionGoals

    /// <summary>
    /// Scene objects kept for mission goal checks on green tea and dumplings.
    /// </summary>
    public GameObject[] greenTeaForCheckMission, dumplingForCheckMission;

    #endregion MissionGoals
}
