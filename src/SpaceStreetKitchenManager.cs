using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
#if FIREBASE_MESSAGING
using Firebase;
using Firebase.Analytics;
#endif

public partial class SpaceStreetKitchenManager : MonoBehaviour {
    Transform customerScaledObj;
    public ScaleCustomers [] scaleCustomers;
    Transform scaledPlatformPlate;
    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    float maxScaledSizeOfDeliveryItem = 0.15f;
    Vector3 itemPos = new Vector3(0, 0, 0);
    float scaleOnDrag = 1.15f;
    float platesOrignalScale = 0.9f;
    float scaleOffset = 20f;
    float offsetY = 50;
    bool doScale = true;
    private static SpaceStreetKitchenManager _instance;
    public static SpaceStreetKitchenManager instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType<SpaceStreetKitchenManager>();
            }
            return _instance;
        }
    }

    void Awake() {
        if (_instance == null) {
            _instance = this;
        }
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
            CheckForItemUnlocking(Global.levelNumber);
        }
        if (Global.isAutoCookerEnabledForSpaceStreet) {
            fryingPanParentObj.gameObject.SetActive(false);
            for (int i = 0; i < ingredientCookable.Length; i++) {
                ingredientCookable[i].SetActive(false);
            }
            autoCooker.SetActive(true);
        } else {
            fryingPanParentObj.gameObject.SetActive(true);
        }
        Global.isTapped = false;
    }

    void OnEnable() {
        MenuSystem.OnUpdate += SpaceStreetKitchenManagerUpdate;
    }

    void OnDisable() {
        MenuSystem.OnUpdate -= SpaceStreetKitchenManagerUpdate;
    }

    void Start() {
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
            StartGameplay();
        }
    }

    void StartGameplay() {

        PlayerExperience.CalculatePlayerExperience();
        ApplianceUpgrade applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
        int temp = applianceTemp.capacity[applianceTemp.upgradeLevel];
        for (int i = 0; i < temp; i++) {
            slab[i].gameObject.SetActive(true);
            slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            slabLock[i].SetActive(false);
        }

        if (!Global.isAutoCookerEnabledForSpaceStreet) {
            applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
            temp = applianceTemp.capacity[applianceTemp.upgradeLevel];
            for (int i = 0; i < temp; i++) {
                fryingPan[i].gameObject.SetActive(true);
                fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
            }

            if (Global.GrilledSpaceCrabUnlocked != 0) {
                applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
                temp = applianceTemp.capacity[applianceTemp.upgradeLevel];
                for (int i = 4; i < 4 + temp; i++) {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[4 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
                   
                }
            }

            if (Global.AstroBurritoUnlocked != 0) {
                applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
                temp = applianceTemp.capacity[applianceTemp.upgradeLevel];
                for (int i = 8; i < 8 + temp; i++) {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[8 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6].upgradeLevel];
                }
            }
        } else {

            int tempLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanSpaceStreet.starSteakPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanStarSteakCombination[tempLevel].sprite[0];

            tempLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanSpaceStreet.grilledSpaceCrabPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanGrilledSpaceCrabCombination[tempLevel].sprite[0];

            tempLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanSpaceStreet.astroBurritoPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanAstroBurritoCombination[tempLevel].sprite[0];

        }

        applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
        temp = applianceTemp.capacity[applianceTemp.upgradeLevel];
        for (int i = 0; i < temp; i++) {
            BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive(true);
            BeverageManager.instance.SetMainBeverageDispenser(i);
        }

        //Appetizer Plate
        for (int i = 0; i < spacePlateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj.Length; i++) {
            spacePlateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < starSteakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; i++) {
            starSteakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < spaceSaladChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++) {
            spaceSaladChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive(true);
        }

        for (int i = 0; i < ranceSauceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++) {
            ranceSauceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive(true);
        }

        if (Global.GrilledSpaceCrabUnlocked != 0) {
            for (int i = 0; i < GrilledSpaceCrabChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++) {
                GrilledSpaceCrabChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[i].SetActive(true);
            }
        }

        if (Global.AstroBurritoUnlocked != 0) {
            for (int i = 0; i < astroBurritoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; i++) {
                astroBurritoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[i].SetActive(true);
            }
        }
        if (Global.WhiteRiceWithChopStickUnlocked != 0) {
            for (int i = 0; i < whiteRiceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++) {
                whiteRiceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive(true);
            }

        }
        if (Global.isTablet) {
            offsetY = Screen.height * 7 / 200;
        } else {
            offsetY = Screen.height * 7 / 100;
        }


        ChangeItemSpriteAccordingToUpgradeLevel();

        applianceTemp = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int templevel = applianceTemp.upgradeLevel;
        int count = applianceTemp.capacity[templevel];
        foodWarmerSpriteRendrer.sprite = foodWarmerSprites[count - 1];
    }

    public Image autoCookerUI;
    public Image autoCookerUI2;
    public string autoCookerName;
    bool moved;

    bool matched;
    Vector3 mousePositionPressed;
    Vector3 mousePositionMoved;
    Vector3 mousePositionMoved1;
    float scaleX;
    float scaleY;
    public bool isItemSelected;
    bool canMatchWithCustomers;
    public Image whiteRiceUI;
    public string whitRiceUIName;

    public Image spaceSaladUI;
    public string spaceSaladUIName;

    public Transform targetPosForCollectable;
    public void StartPreparingMainBeverage() {
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
            if (BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.activeSelf) {
                BeverageManager.instance.colaDrop[i].gameObject.SetActive(true);
                BeverageManager.instance.StartNow(i);
            }
        }
    }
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
    public string[] foodWarmerSpritesNames;
    public SpriteRenderer foodWarmerSpriteRendrer;
    public Sprite shadowGlassSprites;
    public string shadowGlassSpritesName;

    public Sprite churrosShadowSprites;
    public string churrosShadowSpritesName;

    public BoxCollider tessaractChurrosTray;
    public RaycastHit hit1;
    bool isRefillButtonPressed;
    bool playPlatePutDownSound;
    bool isObjScaled;
    bool checkWithPlate;
    public bool shouldMove;
    int coinIndex = -1;
    Vector2 destinationPos = Vector2.zero;
    bool wrongDelivery = true;
    bool shouldPlaySFX;
    float _NoOfStarStreakTime;

    //Sprite for delivery items according to upgrade level
    [Header("Sprite for delivery items according to upgrade level")]
    public float [] deliveryItemOrignalScale;
    public FryingPanIngredientsCombinations[] fryingPanStarSteakCombination;
    public FryingPanIngredientsCombinations[] fryingPanGrilledSpaceCrabCombination;
    public FryingPanIngredientsCombinations[] fryingPanAstroBurritoCombination;

    public IngredientChunk1 [] spacePlateChunk;
    public IngredientChunk1[] whiteRiceChunk;
    public IngredientChunk1 [] spaceSaladChunk;
    public IngredientChunk1 [] ranceSauceChunk;
    public IngredientChunk1 [] starSteakChunk;
    public IngredientChunk1[] GrilledSpaceCrabChunk;
    public IngredientChunk1[] astroBurritoChunk;


    public Sprite [] plate_M;
    public string [] plate_M_SpriteName;
    public Sprite [] plate_L;
    public string [] plate_L_SpriteName;
    public Sprite [] plate_R;
    public string [] plate_R_SpriteName;

    public ProductSprite [] productSprite;
    public MainDishDeliverySprite [] mainDishDeliverySprite;

    //for chaffing dish and slab
    public Transform [] slab;
    public GameObject [] plateParticleObject;
    public ParticleSystem [] plateReadyParticleObject;
    public GameObject [] slabLock;
    public GameObject [] appetizerPlates;

    //for frying pan and ingredient
    public Transform [] fryingPan;
    public Transform fryingPanParentObj;
    public GameObject [] ingredientCookable;
    public GameObject autoCooker;
    public Sprite [] fryingPanSprites;
    public string [] fryingPanSpritesNames;
    public GameObject [] appetizerRaw;

    public GameObject [] ranceSauce;
    public GameObject [] spaceSalad;
    public GameObject [] whiteRiceWithChopstick;

    //Ranook's Dish
    public Sprite[] spaceKababDelivarySprite;
    public string[] spaceKababDelivarySpriteNames;
    public Sprite[] neutronZingDeliverySprite;
    public string[] neutronZingDeliverySpriteNames;

    //Esha's Dish
    public Sprite[] tessaractChurrosDeliverySprite;
    public string[] tessaractChurrosDeliverySpriteNames;

    //Arjun's Dish
    public GameObject refillSpecialItem;
    public GameObject stewPot;

    //Sprite
    public Sprite[] spacePlateSprites;
    public string[] spacePlateSpritesNames;
    public Sprite[] starSteakSprites;
    public string[] starSteakSpritesNames;
    public Sprite[] GrilledSpaceCrabSprites;
    public string[] GrilledSpaceCrabSpritesNames;
    public Sprite[] astroBurritoSprites;
    public string[] astroBurritoSpritesNames;

    public Sprite[] ranceSauceSprites;
    public string[] ranceSauceSpritesNames;
    public Sprite[] spaceSaladSprites;
    public string[] spaceSaladSpritesNames;
    public Sprite[] whiteRiceWithChopStickSprites;
    public string[] whiteRiceWithChopStickSpritesNames;

    void SpaceStreetKitchenManagerUpdate() {
        if (selectedObject != null) {
            if (doScale) {
                doScale = false;
                float appetizerObjScale = 1.15f;
                float beverageAndDesertObjScale = 1.75f;
                float condimentObjScale = 2.5f;
                if (!selectedObject.name.Contains("StarSteak" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel) && !selectedObject.name.Equals("Item") && !selectedObject.name.Equals("Item(Clone)")) {
                    if (!selectedObject.name.Contains("Appetizer") && !selectedObject.name.Contains("SpecialItem2")) {
                        if (selectedObject.name.Contains("Main Beverage")) {
                            selectedObject.transform.localScale = new Vector3(1f, 1f, 1f);
                        } else {
                            selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * beverageAndDesertObjScale, selectedObject.transform.localScale.y * beverageAndDesertObjScale, selectedObject.transform.localScale.z);
                        }
                    } else if (!selectedObject.name.Contains("RanceSauce") && !selectedObject.name.Contains("SpaceSalad") && !selectedObject.name.Contains("WhiteRiceWithChopStick")) {
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * appetizerObjScale, selectedObject.transform.localScale.y * appetizerObjScale, selectedObject.transform.localScale.z);
                    } else {
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * condimentObjScale, selectedObject.transform.localScale.y * condimentObjScale, selectedObject.transform.localScale.z);
                    }
                }
            }
        }
    }

    public GameObject[] smoothiesForCheckMission;
    public GameObject[] cornForCheckMission;
}
