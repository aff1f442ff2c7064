/*
 * Sets up and runs the pizza kitchen scene. On load it unlocks items whose unlock level the
 * current level has reached, picks ingredient sprites and objects from the per-city upgrade
 * levels, and opens slabs, dispensers, appetizer plates and ovens up to their capacities. Awake
 * calls CheckForItemUnlocking before Start calls StartGameplay, and StartGameplay reads the unlock
 * flags that CheckForItemUnlocking writes into Global, so that order matters. Per-frame work
 * arrives through the MenuSystem.OnUpdate event rather than Unity's Update, and is subscribed only
 * while the component is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public partial class PizzaKitchenManager : MonoBehaviour {
    private Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;
    private ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    private Transform scaledPlatformPlate;
    /// <summary>
    /// Backing field for the instance property; Awake claims it only when it is still empty, and
    /// the getter falls back to a scene search.
    /// </summary>
    private static PizzaKitchenManager _instance;
    public Transform targetPosForCollectable;
    public InputType inputType;
    public GameObject pauseBtn;
    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;
    public GameObject resultScreen;
    public GameObject dustbin;
    bool isObjScaled;
    float maxScaledSizeOfDeliveryItem = 0.5f;
    public float[] deliveryItemOrignalScale;
    /// <summary>
    /// Each chunk array is indexed by that ingredient's upgrade level; StartGameplay activates
    /// every object in the entry for the current level.
    /// </summary>
    public PizzaCheeseChunk[] pizzaCheeseChunk;
    public PizzaOliveChunk[] pizzaOliveChunk;
    public PizzaJalapenoChunk[] pizzaJalapenoChunk;
    public PizzaPepperoniChunk[] pizzaPepperoniChunk;
    public ProductSprite[] productSprite;
    public MainDishDeliverySprite[] mainDishDeliverySprite;
    public MainDishDeliverySprite[] burntSprite;
    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    /// <summary>
    /// StartGameplay hides the first N locks, where N is the slab capacity at the current appliance
    /// upgrade level, so the array must hold at least that many entries.
    /// </summary>
    public GameObject[] slabLock;
    /// <summary>
    /// CheckForItemUnlocking shows every plate, but only the first plates up to the appetizer plate
    /// capacity are drawn at full opacity.
    /// </summary>
    public GameObject[] appetizerPlates;
    /// <summary>
    /// Each oven must have children named Locked, CloseDoor and OpenDoor, because
    /// CheckForItemUnlocking looks them up by name to unlock it.
    /// </summary>
    public Transform[] pizzaOven;
    public GameObject[] appetizerRaw;
    /// <summary>
    /// The base and cheese object arrays hold one object per upgrade level; CheckForItemUnlocking
    /// activates only the one for the current level and never deactivates the others.
    /// </summary>
    public GameObject[] roundPizzaBase;
    public GameObject[] suqarePizzaBase;
    public GameObject[] trianglePizzaBase;
    public GameObject[] pizzaCheese;
    public GameObject[] pizzaOlive;
    public GameObject[] pizzaJalapeno;
    public GameObject[] pizzaPepperoni;

    public Sprite[] coffeeDeliverySprite;
    public Sprite[] bruschettaDeliverySprite;
    public Sprite[] cheeseCakeDeliverySprite;

    public GameObject refillSpecialItem2;
    /// <summary>
    /// Raw sprite sets are indexed by the matching ingredient's upgrade level in
    /// ChangeItemSpriteAccordingToUpgradeLevel, so each must be longer than the highest level that
    /// ingredient can reach.
    /// </summary>
    public Sprite[] roundPizzaBaseSprites;
    public Sprite[] squarePizzaBaseSprites;
    public Sprite[] squarePizzaBaseLeftSprites;
    public Sprite[] trianglePizzaBaseSprites;
    public Sprite[] roundPizzaCheeseSprites;
    public Sprite[] squarePizzaCheeseSprites;
    public Sprite[] squarePizzaCheeseLeftSprites;
    public Sprite[] trianglePizzaCheeseSprites;
    public Sprite[] roundPizzaOliveSprites;
    public Sprite[] squarePizzaOliveSprites;
    public Sprite[] trianglePizzaOliveSprites;
    public Sprite[] roundPizzaPepperoniSprites;
    public Sprite[] squarePizzaPepperoniSprites;
    public Sprite[] trianglePizzaPepperoniSprites;
    public Sprite[] roundPizzaJalapenoSprites;
    public Sprite[] squarePizzaJalapenoSprites;
    public Sprite[] trianglePizzaJalapenoSprites;

    public Sprite[] roundPizzaBaseCookedSprites;
    public Sprite[] squarePizzaBaseCookedSprites;
    public Sprite[] squarePizzaBaseCookedLeftSprites;
    public Sprite[] trianglePizzaBaseCookedSprites;
    public Sprite[] roundPizzaCheeseCookedSprites;
    public Sprite[] squarePizzaCheeseCookedSprites;
    public Sprite[] squarePizzaCheeseCookedLeftSprites;
    public Sprite[] trianglePizzaCheeseCookedSprites;
    public Sprite[] roundPizzaOliveCookedSprites;
    public Sprite[] squarePizzaOliveCookedSprites;
    public Sprite[] trianglePizzaOliveCookedSprites;
    public Sprite[] roundPizzaPepperoniCookedSprites;
    public Sprite[] squarePizzaPepperoniCookedSprites;
    public Sprite[] trianglePizzaPepperoniCookedSprites;
    public Sprite[] roundPizzaJalapenoCookedSprites;
    public Sprite[] squarePizzaJalapenoCookedSprites;
    public Sprite[] trianglePizzaJalapenoCookedSprites;

    public Sprite[] roundPizzaBaseBurntSprites;
    public Sprite[] squarePizzaBaseBurntSprites;
    public Sprite[] trianglePizzaBaseBurntSprites;
    public Sprite[] roundPizzaCheeseBurntSprites;
    public Sprite[] squarePizzaCheeseBurntSprites;
    public Sprite[] trianglePizzaCheeseBurntSprites;
    public Sprite[] roundPizzaOliveBurntSprites;
    public Sprite[] squarePizzaOliveBurntSprites;
    public Sprite[] trianglePizzaOliveBurntSprites;
    public Sprite[] roundPizzaPepperoniBurntSprites;
    public Sprite[] squarePizzaPepperoniBurntSprites;
    public Sprite[] trianglePizzaPepperoniBurntSprites;
    public Sprite[] roundPizzaJalapenoBurntSprites;
    public Sprite[] squarePizzaJalapenoBurntSprites;
    public Sprite[] trianglePizzaJalapenoBurntSprites;

    private Vector3 itemPos = new Vector3(0, 0, 0);
    private Vector3 mousePositionPressed;
    private Vector3 mousePositionMoved;
    private Vector3 mousePositionMoved1;
    float scaleOnDrag = 1.15f;
    float platesOrignalScale = 1.5f;
    float scaleOffset = 20f;
    /// <summary>
    /// Holds 50 only until StartGameplay replaces it with a fraction of the screen height.
    /// </summary>
    float offsetY = 50;
    float scaleX, scaleY;
    public GameObject selectedObject;
    public GameObject itemSelected;
    public Sprite redlightSprite;
    public Sprite greenlightSprite;
    public bool isItemSelected;

    /// <summary>
    /// Only doScale starts true; moved and shouldPlaySFX start false. PizzaKitchenManagerUpdate
    /// clears doScale the first time an object is selected, so the enlargement happens once until
    /// doScale is set true again.
    /// </summary>
    bool moved, shouldPlaySFX, doScale = true;
    bool matched = false;
    bool canMatchWithCustomers;

    /// <summary>
    /// Keys list ingredient IDs, each followed by a comma, with the base first (7 round, 8 square,
    /// 9 triangle) and the toppings after it in ascending order (10 cheese, 11 olive, 12 pepperoni,
    /// 13 jalapeno). Every base owns a block of 16 values, so "8,10,12," maps to 22. Lookups match
    /// the exact string, so "8,12,10," would not be found.
    /// </summary>
    public IDictionary<string, int> productIDsDictionary = new Dictionary<string, int>() {
        {"7,", 0},
        {"7,10,", 1},
        {"7,11,", 2},
        {"7,12,", 3},
        {"7,13,", 4},
        {"7,10,11,", 5},
        {"7,10,12,", 6},
        {"7,10,13,", 7},
        {"7,11,12,", 8},
        {"7,11,13,", 9},
        {"7,12,13,", 10},
        {"7,10,11,13,", 11},
        {"7,10,12,13,", 12},
        {"7,10,11,12,", 13},
        {"7,10,11,12,13,", 14},
        {"7,11,12,13,", 15},
        {"8,", 16},
        {"8,10,", 17},
        {"8,11,", 18},
        {"8,12,", 19},
        {"8,13,", 20},
        {"8,10,11,", 21},
        {"8,10,12,", 22},
        {"8,10,13,", 23},
        {"8,11,12,", 24},
        {"8,11,13,", 25},
        {"8,12,13,", 26},
        {"8,10,11,13,", 27},
        {"8,10,12,13,", 28},
        {"8,10,11,12,", 29},
        {"8,10,11,12,13,", 30},
        {"8,11,12,13,", 31},
        {"9,", 32},
        {"9,10,", 33},
        {"9,11,", 34},
        {"9,12,", 35},
        {"9,13,", 36},
        {"9,10,11,", 37},
        {"9,10,12,", 38},
        {"9,10,13,", 39},
        {"9,11,12,", 40},
        {"9,11,13,", 41},
        {"9,12,13,", 42},
        {"9,10,11,13,", 43},
        {"9,10,12,13,", 44},
        {"9,10,11,12,", 45},
        {"9,10,11,12,13,", 46},
        {"9,11,12,13,", 47}
    };
    /// <summary>
    /// Holds only the combinations that contain cheese (10), in blocks of 8 per base: "8,10,12,"
    /// maps to 10 here but to 22 in productIDsDictionary.
    /// </summary>
    public IDictionary<string, int> productIDsDictionaryDelivery = new Dictionary<string, int>() {
        {"7,10,", 0},
        {"7,10,11,", 1},
        {"7,10,12,", 2},
        {"7,10,13,", 3},
        {"7,10,11,13,", 4},
        {"7,10,12,13,", 5},
        {"7,10,11,12,", 6},
        {"7,10,11,12,13,", 7},
        {"8,10,", 8},
        {"8,10,11,", 9},
        {"8,10,12,", 10},
        {"8,10,13,", 11},
        {"8,10,11,13,", 12},
        {"8,10,12,13,", 13},
        {"8,10,11,12,", 14},
        {"8,10,11,12,13,", 15},
        {"9,10,", 16},
        {"9,10,11,", 17},
        {"9,10,12,", 18},
        {"9,10,13,", 19},
        {"9,10,11,13,", 20},
        {"9,10,12,13,", 21},
        {"9,10,11,12,", 22},
        {"9,10,11,12,13,", 23}
    };
    public RaycastHit hit1;

    Quaternion deliveryRotationForPizza;
    bool isRefillButtonPressed;
    bool checkWithPlate;
    Vector2 destinationPos = new Vector2(0, 0);

    bool isCheeseOnboarding1;
    bool isCheeseOnboarding2;
    bool isCheeseOnboarding3;
    bool isOliveOnboarding;

    bool wrongDelivery = true;
    public bool shouldMove;
    public bool shouldEnable;

    /// <summary>
    /// Returns the instance Awake registered, or searches the scene for one the first time it is
    /// read before that Awake has run.
    /// </summary>
    public static PizzaKitchenManager instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<PizzaKitchenManager>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// An instance that arrives when one is already registered does not replace it, but it still
    /// runs the rest of Awake.
    /// </summary>
    private void Awake() {
        if (_instance == null) {
            _instance = this;
        }
        // CheckForItemUnlocking runs only in the in-game state and uses the current level, so the
        // unlock flags and visible ingredients are ready before Start calls StartGameplay.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
            CheckForItemUnlocking (Global.levelNumber);
        }
        Global.isTapped = false;
        // Runs in every state, so the slab sprites match the upgrade levels even outside gameplay.
        ChangeItemSpriteAccordingToUpgradeLevel();
    }

    void OnEnable() {
        // Unity's Update is not used; MenuSystem raises this event, and the subscription follows
        // the enabled state so a disabled manager gets no callbacks.
        MenuSystem.OnUpdate += PizzaKitchenManagerUpdate;
    }

    void OnDisable() {
        MenuSystem.OnUpdate -= PizzaKitchenManagerUpdate;
    }

    void Start() {
        // Resets the pizza delivery rotation to the identity rotation.
        deliveryRotationForPizza = Quaternion.Euler(Vector3.zero);

        PlayerExperience.SetHUDValue();
        
        // Gameplay setup needs the in-game state, but the oven light is refreshed either way.
        if(MenuSystem.instance.CurrentStateID == StateID.InGameState) { 
            StartGameplay();
        }
        SetPizzaOvenOnOffLight();
    }

    /// <summary>
    /// Turns the current upgrade levels into visible kitchen pieces. Appliance upgrade 0 sets how
    /// many slabs unlock and appliance upgrade 2 how many beverage dispensers. Ingredient upgrades
    /// 3, 4, 6 and 5 choose the cheese, olive, jalapeno and pepperoni chunk sets.
    /// </summary>
    void StartGameplay() {
        PlayerExperience.CalculatePlayerExperience ();

        // Capacity comes from the capacity table at the current upgrade level, for example
        // capacity[2] when upgradeLevel is 2.
        ApplianceUpgrade applianceUpgrade1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        int capacity = applianceUpgrade1.capacity[applianceUpgrade1.upgradeLevel];
        for(int i = 0; i < capacity; i++) {
            slabLock[i].SetActive (false);
        }

        ApplianceUpgrade applianceUpgrade3 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        int machineCoffeeCapacity = applianceUpgrade3.capacity[applianceUpgrade3.upgradeLevel];
        // Each enabled dispenser is also registered with BeverageManager, and
        // StartPreparingMainBeverage later starts only the dispensers whose parent is active here.
        for(int i = 0; i < machineCoffeeCapacity; i++) {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive (true);
            BeverageManager.instance.SetMainBeverageDispenser (i);
        }

        // Cheese chunks are always shown; the other toppings wait for their unlock flags, which
        // CheckForItemUnlocking must already have set.
        for(int i = 0; i < pizzaCheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++) {
            pizzaCheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive (true);
        }
        if(Global.PizzaOliveUnlocked != 0) {
            for(int i = 0; i < pizzaOliveChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++) {
                pizzaOliveChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive (true);
            }
        }
        if(Global.PizzaJalapenoUnlocked != 0) {
            for(int i = 0; i < pizzaJalapenoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj.Length; i++) {
                pizzaJalapenoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj[i].SetActive (true);
            }
        }
        if(Global.PizzaPepperoniUnlocked != 0) {
            for(int i = 0; i < pizzaPepperoniChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++) {
                pizzaPepperoniChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive (true);
            }
        }

        // Integer arithmetic truncates before the float is stored: with a 1080 pixel high screen,
        // the tablet gives 7560 / 200 = 37 and other devices 7560 / 100 = 75.
        if(Global.isTablet) {
            offsetY = Screen.height * 7 / 200;
        } else {
            offsetY = Screen.height * 7 / 100;
        }
    }

    /// <summary>
    /// Enlarges the object once, right after it is picked up; doScale is cleared first so later
    /// calls do nothing until it is set true again.
    /// </summary>
    void PizzaKitchenManagerUpdate() {
        if (selectedObject != null && doScale) {
            doScale = false;
            float scale;
            scale = 2f;
            // Ingredients and the main beverage skip the doubling, and so are not enlarged here
            // unless a later name check sets a fixed scale.
            if(!selectedObject.name.Contains ("Ingredient") && !selectedObject.name.Contains ("Main Beverage")) {
                // For items that are not special, the first active child is shrunk to 0.75 so it
                // does not grow by the full factor when its parent doubles.
                if(selectedObject.transform.name.Contains ("Item") && !selectedObject.transform.name.Contains("Special")) {
                    for(int i = 0; i < selectedObject.transform.childCount; i++) {
                        if(selectedObject.transform.GetChild(i).gameObject.activeSelf) {
                            selectedObject.transform.GetChild(i).localScale = new Vector3(0.75f, 0.75f, 1f);
                            break;
                        }
                    }
                }
                // Only x and y are doubled while z is kept, so a scale of (1, 1, 1) becomes (2, 2,
                // 1).
                selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * scale, selectedObject.transform.localScale.y * scale, selectedObject.transform.localScale.z);
            }

            // These checks run after the doubling and set an absolute 1.5, so for cheese and
            // appetizer objects they override the doubled scale.
            if(selectedObject.name.Contains("PizzaCheese")) {
                selectedObject.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            }
            if(selectedObject.name.Contains("Appetizer")) {
                selectedObject.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            }
            if(selectedObject.name.Contains("Main Beverage")) {
                selectedObject.transform.localScale = new Vector3(1.5f, 1.5f, 1f);
            }
        }
    }

    /// <summary>
    /// Compares the level with each item's unlock level and sets its Global flag the first time.
    /// Because of that guard, totalNumberOfItemsUnlocked grows only once per item even when this
    /// runs on every load. It then shows the sprite object for each unlocked ingredient at its
    /// upgrade level, and lays out appetizer plates and ovens.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo) { // Pizza
        if(levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].unlockLevel && !Global.isChickenWingsUnlockedPizzaStreet) {
            // The chicken wings unlock counts as two items in the unlocked total.
            Global.isChickenWingsUnlockedPizzaStreet = true;
            Global.totalNumberOfItemsUnlocked += 2;
        }
        if(levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].unlockLevel && Global.PizzaBaseTriangleUnlocked == 0) {
            Global.PizzaBaseTriangleUnlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }

        if(levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].unlockLevel && Global.PizzaBaseSquareUnlocked == 0) {
            Global.PizzaBaseSquareUnlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }

        if(levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].unlockLevel) {
            if(Global.PizzaOliveUnlocked == 0) {
                Global.PizzaOliveUnlocked = 1;
                Global.totalNumberOfItemsUnlocked++;
            }
            
            // The olive onboarding check sits outside the first-unlock guard, so onboarding is
            // flagged on every in-game load until it is marked done.
            if(!Global.isPizzaBakeWithOliveOnBoardingDone && MenuSystem.instance.CurrentStateID == StateID.InGameState) {
                OnBoarding.instance.onBoardingPlaying = true;
            }
        }
        if(levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel && Global.PizzaJalapenoUnlocked == 0) {
            Global.PizzaJalapenoUnlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
        if(levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].unlockLevel && Global.PizzaPepperoniUnlocked == 0) {
            Global.PizzaPepperoniUnlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }

        // Round base and cheese have no unlock check and are always shown.
        roundPizzaBase[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].SetActive (true);

        pizzaCheese[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].SetActive (true);

        if(Global.PizzaBaseTriangleUnlocked != 0) {
            trianglePizzaBase[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].SetActive (true);
        }
        if(Global.PizzaBaseSquareUnlocked != 0) {
            suqarePizzaBase[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].SetActive (true);
        }

        // Appetizer plates are only set up once chicken wings are unlocked.
        if(Global.isChickenWingsUnlockedPizzaStreet) { 
            appetizerRaw[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel].SetActive (true);

            int appetizerPlateUpgradeLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel;
            int appetizerPlateCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[appetizerPlateUpgradeLevel];
            // All plates first get 100 of 255 alpha with their first child shown. The next loop
            // restores full alpha and hides that child only for plates within capacity, so a
            // capacity of 2 leaves plates 0 and 1 open.
            for(int i = 0; i < appetizerPlates.Length; i++) {
                appetizerPlates[i].SetActive (true);
                appetizerPlates[i].GetComponent<SpriteRenderer>().enabled = true;
                appetizerPlates[i].GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 100);
                appetizerPlates[i].transform.GetChild(0).gameObject.SetActive (true);
            }
            for(int i = 0; i < appetizerPlateCapacity; i++) {
                appetizerPlates[i].GetComponent<SpriteRenderer>().color = new Color32 (255, 255, 255, 255);
                appetizerPlates[i].transform.GetChild(0).gameObject.SetActive (false);
            }
        }

        ApplianceUpgrade applianceUpgrade4 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3];
        // Ovens open up to upgradeLevel + 1, so level 0 already opens one oven. Find returns null
        // if a named child is missing, and the SetActive call would then throw.
        for(int i = 0; i < applianceUpgrade4.upgradeLevel+1; i++) {
            pizzaOven[i].GetComponent<BoxCollider>().enabled = true;
            pizzaOven[i].Find("Locked").gameObject.SetActive (false);
            pizzaOven[i].Find("CloseDoor").gameObject.SetActive (false);
            pizzaOven[i].Find("OpenDoor").gameObject.SetActive (true);
        }

        // This unlock only sets the flag and the count; nothing else in this method reacts to it.
        if (levelNo >= UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].unlockLevel && Global.ChocolateTruffleUnlocked == 0) {
            Global.ChocolateTruffleUnlocked = 1;
            Global.totalNumberOfItemsUnlocked++;
        }
    }

    /// <summary>
    /// Each slab has an Item child whose children 0, 1 and 2 hold the round, square and triangle
    /// pieces. Every piece carries an IngredientDetails ID, and the ID together with its group
    /// picks the sprite array, indexed by the matching ingredient upgrade level. Other groups or
    /// IDs are left as they are.
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel() { // Pizza
        for(int i = 0; i < slab.Length; i++) {
            // Find returns null when a slab has no Item child, and the childCount read would then
            // throw.
            Transform itemsPosition = slab [i].Find ("Item");
            IngredientUpgrade ingredient;
            int upgradeID = 0;

            for(int j = 0; j < itemsPosition.childCount; j++) {
                for(int k = 0; k < itemsPosition.GetChild (j).childCount; k++) {
                    switch (j) {
                        case 0:
                            switch (itemsPosition.GetChild (j).GetChild (k).GetComponent<IngredientDetails>().ID) {
                                case 7:
                                    upgradeID = 0;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = roundPizzaBaseSprites [ingredient.upgradeLevel];
                                    break;
                                case 10:
                                    upgradeID = 3;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = roundPizzaCheeseSprites [ingredient.upgradeLevel];
                                    break;
                                case 11:
                                    upgradeID = 4;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = roundPizzaOliveSprites [ingredient.upgradeLevel];
                                    break;
                                case 13:
                                    upgradeID = 6;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = roundPizzaJalapenoSprites [ingredient.upgradeLevel];
                                    break;
                                case 12:
                                    upgradeID = 5;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = roundPizzaPepperoniSprites [ingredient.upgradeLevel];
                                    break;
                            }
                            break;
                        case 1:
                            switch (itemsPosition.GetChild (j).GetChild (k).GetComponent<IngredientDetails>().ID) {
                                case 8:
                                    upgradeID = 1;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    // Square base and square cheese use the normal sprites on
                                    // slabs 0 and 3 and the Left variants on every other slab.
                                    if (i == 0 || i == 3) {
                                        itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaBaseSprites [ingredient.upgradeLevel];
                                    } else {
                                        itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaBaseLeftSprites [ingredient.upgradeLevel];
                                    }
                                    break;
                                case 10:
                                    upgradeID = 3;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaCheeseSprites [ingredient.upgradeLevel];
                                    if (i == 0 || i == 3) {
                                        itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaCheeseSprites [ingredient.upgradeLevel];
                                    } else {
                                        itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaCheeseLeftSprites [ingredient.upgradeLevel];
                                    }
                                    break;
                                case 11:
                                    upgradeID = 4;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaOliveSprites [ingredient.upgradeLevel];
                                    break;
                                case 13:
                                    upgradeID = 6;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaJalapenoSprites [ingredient.upgradeLevel];
                                    break;
                                case 12:
                                    upgradeID = 5;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = squarePizzaPepperoniSprites [ingredient.upgradeLevel];
                                    break;
                            }
                            break;
                        case 2:
                            switch (itemsPosition.GetChild (j).GetChild (k).GetComponent<IngredientDetails>().ID) {
                                case 9:
                                    upgradeID = 2;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = trianglePizzaBaseSprites [ingredient.upgradeLevel];
                                    break;
                                case 10:
                                    upgradeID = 3;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = trianglePizzaCheeseSprites [ingredient.upgradeLevel];
                                    break;
                                case 11:
                                    upgradeID = 4;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = trianglePizzaOliveSprites [ingredient.upgradeLevel];
                                    break;
                                case 13:
                                    upgradeID = 6;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = trianglePizzaJalapenoSprites [ingredient.upgradeLevel];
                                    break;
                                case 12:
                                    upgradeID = 5;
                                    ingredient = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeID];
                                    itemsPosition.GetChild (j).GetChild (k).GetComponent<SpriteRenderer> ().sprite = trianglePizzaPepperoniSprites [ingredient.upgradeLevel];
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Starts each dispenser whose parent StartGameplay activated, so colaDrop must have an entry
    /// at the same index as every active colaDispencer.
    /// </summary>
    public void StartPreparingMainBeverage() {
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
            if(BeverageManager.instance.colaDispencer [i].transform.parent.gameObject.activeSelf) {
                BeverageManager.instance.colaDrop [i].gameObject.SetActive (true);
                BeverageManager.instance.StartNow (i);
            }
        }
    }

    /// <summary>
    /// Coroutine that lets the particle play for one second of scaled time before hiding it, so a
    /// time scale of zero holds it open.
    /// </summary>
    IEnumerator StopParticle(int id) {
        yield return new WaitForSeconds(1f);

        // Passing true also stops child particle systems before the object is deactivated.
        pastaReadyParticleObject[id].Stop(true);
        pastaReadyParticleObject[id].gameObject.SetActive(false);
    }
}
