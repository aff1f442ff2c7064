/*
 * Sets up the Alpine kitchen scene from saved unlocks and upgrade levels, and restores sauce
 * bottles after they have been dragged. Awake registers the singleton, checks unlocks during
 * gameplay and picks the auto cooker or the sausage maker. Start then calls StartGameplay, which
 * reads each city's appliance, ingredient and product upgrade levels from UpgradeManager. It uses
 * them to activate slabs, pans and ingredient chunks and to set their sprites, with optional items
 * gated by Global unlock flags. The per-frame logic is AlpineKitchenManagerUpdate, driven by
 * MenuSystem.OnUpdate while the component is enabled; it remembers which sauce bottle a selection
 * began on and shows it again once selectedObject is cleared.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using System;

public partial class AlpineKitchenManager : MonoBehaviour
{
    private Transform customerScaledObj;
    public ScaleCustomers[] scaleCustomers;
    private Transform scaledPlatformPlate;
    /// <summary>
    /// Backing field for the instance property; Awake fills it with the first manager to wake, and
    /// the getter falls back to a scene search.
    /// </summary>
    static AlpineKitchenManager _instance;

    public GameObject currysauceShadow;
    public GameObject ketchupShadow;
    public GameObject mustardsauceShadow;

    public GameObject redLightForBratwusrtPan, greenLightForBratwusrtPan;
    public GameObject redLightForRostiPan, greenLightForRostiPan;
    public Transform targetPosForCollectable;

    public InputType inputType;

    public GameObject[] sausageRaw;
    public GameObject[] rostiRaw;

    public GameObject pauseBtn;

    public Text scoreDeduction;
    public Animator scoreDeductionAnimator;

    public GameObject resultScreen;
    public GameObject selectedObject;
    public GameObject itemSelected;

    /// <summary>
    /// Created once with the component and kept for its whole lifetime.
    /// </summary>
    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
    float maxScaledSizeOfDeliveryItem = 0.15f;
    Vector3 itemPos = new Vector3(0, 0, 0);
    public GameObject dustbin;

    float scaleOnDrag = 1.07f;
    float platesOrignalScale = 0.86f;
    /// <summary>
    /// Three scale values, one per potato plate slot.
    /// </summary>
    float[] potatoPlatesOrignalScale = { 0.6f, 0.55f, 0.5f };

    float scaleOffset = 20;
    float offsetY = 20;

    bool doScale = true;
    bool wrongDelivery = true; //check whether the correct item is delivered
    int coinIndex = -1;
    Vector2 destinationPos = Vector2.zero;
    int merchandiseTipAmount = 10;
    /// <summary>
    /// Digit read from the selected sauce bottle's name, or -1 when no bottle is waiting to be
    /// shown again; AlpineKitchenManagerUpdate sets it on the first tick of a selection and resets
    /// it after the bottle is restored.
    /// </summary>
    int indexForEnablingSauceBottle = -1;

    public GameObject kechupChunkShadow;
    public GameObject mustardChunkShadow;
    public GameObject curryChunkShadow;

    bool isObjScaled = false;

    public float[] deliveryItemOrignalScale;
    public FryingPanIngredientsCombinations[] fryingPanSausageCombination;
    public FryingPanIngredientsCombinations[] fryingPanRostiCombination;
    public IngredientChunk[] plateChunk;
    public IngredientChunk[] pretzelBunChunk;
    public IngredientChunk[] rostiChunk;
    public IngredientChunk[] ketchupChunk;
    public IngredientChunk[] mustardChunk;
    public IngredientChunk[] curryChunk;
    public IngredientChunk[] cheeseChunk;
    public IngredientChunk[] sauerkrautChunk;
    public GameObject[] schorleChunk;
    public GameObject[] chocolateFondueChunk;
    public Transform[] slab;
    public GameObject[] appetizerPlates;
    string objectName = string.Empty;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] potatoReadyParticleObject;
    public GameObject[] slabLock;
    public Transform[] fryingPan;
    public Transform fryingPanParentObj;
    public Transform[] rostiPan;
    public Transform rostiPanParentObj;
    public GameObject autoCooker;
    public GameObject autoCookerImage;
    public GameObject sausageMaker;
    public GameObject refillSpecialItem;

    public Sprite blackForestShadow;

    public Sprite[] plateSprites;
    public Sprite[] potatoDeliverySprites;
    public Sprite[] blackForestDeliverySprite;
    public Sprite[] fryingPanSprites;
    public Sprite[] rostiPanSprites;
    public Sprite[] pretzelBunTopDeliverySprite;
    public Sprite[] pretzelBunBottomDeliverySprite;
    public Sprite[] rostiDeliverySprite;
    public Sprite[] ketchupDeliverySprite;
    public Sprite[] ketchupOnTraySprite; // used when the ketchup sauce is first time Unlocked
    public Sprite[] mustardSauceDeliverySprite;
    public Sprite[] mustardSauceOnTraySprite; // used when the mustard sauce is first time Unlocked
    public Sprite[] currySauceDeliverySprite;
    public Sprite[] currySauceOnTraySprite; // used when the curry sauce is first time Unlocked
    public Sprite[] sauerkrautDeliverySprite;
    public Sprite[] sauerkrautSpoonDeliverySprite;
    public Sprite[] sausageRawSprite;
    public Sprite[] susageDeliverySprite;
    public Sprite[] chocolateFondueDeliverySprite;
    public Sprite[] sausagePanSprite;
    public Sprite[] sausageMakerSprite;
    public Sprite[] tableTopSprite;
    public Sprite[] plateStackSprite;
    public Sprite[] rostiPanSprite;
    public Sprite[] sausageSprite;
    public Sprite[] pretzelBunTopSprite;
    public Sprite[] pretzelBunBottomSprite;
    public Sprite[] potatoSkinsSprite;
    public Sprite potatoSkinsPlateSprite;
    public Sprite[] ketchupSprite;
    public Sprite[] mustardSprite;
    public Sprite[] schorleSprite;
    public Sprite[] sauerkrautSprite;
    public Sprite[] rostiSprite;
    public Sprite[] cheeseSprite;
    public Sprite[] cheeseDeliverySprite;
    public Sprite[] currySauceSprite;
    public Sprite[] fondueSprite;
    public Sprite[] blackForestCakeSprite;
    public Sprite[] potatoOvenSprite;
    public Sprite fonduePlateSprite;

    Vector3 mousePositionPressed, mousePositionMoved, mousePositionMoved1;
    float scaleX, scaleY;
    public bool isItemSelected;
    bool moved = false;
    bool matched = false; // check wheter object is matched with any customer
    bool canMatchWithCustomers = false;
    public RaycastHit hit1;
    bool checkWithPlate;
    public bool shouldMove = true;
    bool playPlatePutDownSound = true;
    bool isRefillButtonPressed = false; // to wheter refill button is pressed

    bool shouldPlaySFX = false;
    private float sausageTimerCounter = 0;
    /// <summary>
    /// Set when a selection is first seen, so that the restore step runs once per selection rather
    /// than every tick with nothing selected.
    /// </summary>
    bool canEnableShadow = false;
    private int currentServePotSIn5Seconds;

    public static AlpineKitchenManager instance
    {
        get
        {
            // Searches the scene when Awake has not run yet, or when the stored instance has been
            // destroyed (Unity's overloaded null check treats destroyed objects as null).
            if (_instance == null)
                _instance = FindObjectOfType<AlpineKitchenManager>();
           
            return _instance;
        }
    }

    void Awake()
    {
        // A second manager does not replace the first one stored and is not destroyed here.
        if (_instance == null)
        {
            _instance = this;
        }

        // Reads MenuSystem.instance, so a MenuSystem must already be reachable when this Awake
        // runs; unlock checks happen only in the in-game state.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            CheckForItemUnlocking(Global.levelNumber);
        }
        // The auto cooker and the sausage maker are mutually exclusive: exactly one of the two is
        // active after Awake.
        if (Global.isAutoCookerEnabledForAlpine)
        {
            autoCooker.SetActive(true);
            sausageMaker.SetActive(false);
            fryingPanParentObj.gameObject.SetActive(true);
        }
        else
        {
            sausageMaker.SetActive(true);
            autoCooker.SetActive(false);
            fryingPanParentObj.gameObject.SetActive(true);
        }
        Global.isTapped = false;
    }

    void Start()
    {
        PlayerExperience.SetHUDValue();
        #region INITIALIZATION
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
        }
        #endregion
    }


    private void OnEnable()
    {
        // Per-frame work depends on MenuSystem raising OnUpdate, not on Unity's Update;
        // unsubscribing in OnDisable stops callbacks into a disabled or destroyed manager.
        MenuSystem.OnUpdate += AlpineKitchenManagerUpdate;
    }

    private void OnDisable()
    {
        MenuSystem.OnUpdate -= AlpineKitchenManagerUpdate;
    }
    void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();
        // Capacity is looked up at the current upgrade level of appliance slot 2, e.g. capacity 3
        // shows slabs 0–2 and hides their locks; slab and slabLock need at least that many
        // entries.
        int sausageCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
        for (int i = 0; i < sausageCapacity; i++)
        {
            slab[i].gameObject.SetActive(true);
            slabLock[i].SetActive(false);
        }
        // Uses a fixed entry of sausageMakerSprite rather than one chosen by upgrade level.
        autoCookerImage.GetComponent<SpriteRenderer>().sprite = sausageMakerSprite[3];
        // Appliance slot 0 drives the frying pans: its capacity sets how many pans unlock, and its
        // upgrade level picks one sprite shared by all of them.
        int fryingPanCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel];
        for (int i = 0; i < fryingPanCapacity; i++)
        {
            fryingPan[i].gameObject.SetActive(true);
            fryingPan[i].GetComponent<FryingPanDetails>().isUnlocked = true;

            fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel];
        }
        // Rösti pans use appliance slot 5 and are touched only when rösti is unlocked; otherwise
        // they keep their scene state.
        if (Global.AlpineRostiUnlock != 0)
        {
            int rostiPanCapacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].capacity[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
            for (int i = 0; i < rostiPanCapacity; i++)
            {
                rostiPan[i].gameObject.SetActive(true);
                rostiPan[i].GetComponent<FryingPanDetails>().isUnlocked = true;

                rostiPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = rostiPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
            }
        }

        // Each plateChunk entry holds the objects for one upgrade level, and only the entry for
        // appliance slot 3's current level is activated.
        for (int i = 0; i < plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj.Length; i++)
        {
            plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel].obj[i].SetActive(true);
        }

        // Pretzel buns follow ingredient slot 1; only the chunk for the current level is switched
        // on.
        for (int i = 0; i < pretzelBunChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++)
        {
            pretzelBunChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[i].SetActive(true);
        }
        //enable ketchup shadow 
        for (int i = 0; i < ketchupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++)
        {
            // Ketchup has no unlock check and is always set up; its level comes from ingredient
            // slot 3.
            ketchupShadow.SetActive(true);
            ketchupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive(true);
        }
        // set correct upgraded sprite to ketchup
        for (int i = 0; i < ketchupChunk.Length; i++)
        {
            // Sprites are assigned by chunk index across every level, so ketchupSprite needs at
            // least as many entries as ketchupChunk; both objects in a chunk share one sprite.
            ketchupChunk[i].obj[0].GetComponent<SpriteRenderer>().sprite = ketchupSprite[i];
            ketchupChunk[i].obj[1].GetComponent<SpriteRenderer>().sprite = ketchupSprite[i];
        }
        for (int i = 0; i < pretzelBunChunk.Length; i++)
        {
            // Only the second object of each bun chunk gets the top sprite; the first keeps its
            // scene sprite.
            pretzelBunChunk[i].obj[1].GetComponent<SpriteRenderer>().sprite = pretzelBunTopSprite[i];
        }

        if (Global.AlpineRostiUnlock != 0)
        {
            // Rösti chunks follow ingredient slot 6.
            for (int i = 0; i < rostiChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj.Length; i++)
            {
                rostiChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel].obj[i].SetActive(true);
            }
        }
        // enbale mustard shadow
        if (Global.AlpineMustardSauceUnlock != 0)
        {
            // Mustard follows ingredient slot 4; as with ketchup, every level gets its sprite by
            // index even though only the current level is activated.
            mustardsauceShadow.SetActive(true);
            for (int i = 0; i < mustardChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++)
            {
                mustardChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive(true);

            }
            for (int i = 0; i < mustardChunk.Length; i++)
            {
                mustardChunk[i].obj[0].GetComponent<SpriteRenderer>().sprite = mustardSprite[i];
                mustardChunk[i].obj[1].GetComponent<SpriteRenderer>().sprite = mustardSprite[i];

            }

        }
        if (Global.AlpineCurrySauceUnlock != 0)
        {
            // Curry sauce follows ingredient slot 8 and uses the same activate-then-sprite pattern
            // as mustard.
            currysauceShadow.SetActive(true);
            for (int i = 0; i < curryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel].obj.Length; i++)
            {
                curryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel].obj[i].SetActive(true);
            }
            for (int i = 0; i < curryChunk.Length; i++)
            {
                curryChunk[i].obj[0].GetComponent<SpriteRenderer>().sprite = currySauceSprite[i];
                curryChunk[i].obj[1].GetComponent<SpriteRenderer>().sprite = currySauceSprite[i];

            }


        }
        if (Global.AlpineCheeseUnlock != 0)
        {
            (cheeseChunk[0].obj[0].transform.parent.GetComponent<SpriteRenderer>()).enabled = true;
            // The parent renderer behind the cheese chunks is shown first; the level comes from
            // ingredient slot 7.
            for (int i = 0; i < cheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel].obj.Length; i++)
            {

                cheeseChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel].obj[i].SetActive(true);
            }
        }
        if (Global.AlpineSauerkrautUnlock != 0)
        {
            // Sauerkraut follows ingredient slot 5.
            for (int i = 0; i < sauerkrautChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++)
            {
                sauerkrautChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive(true);
            }
            for (int i = 0; i < sauerkrautChunk.Length; i++)
            {
                sauerkrautChunk[i].obj[0].GetComponent<SpriteRenderer>().sprite = sauerkrautSprite[i];
                // Unlike the sauces, a sauerkraut chunk's second object gets the delivery sprite,
                // not the same sprite as the first.
                sauerkrautChunk[i].obj[1].GetComponent<SpriteRenderer>().sprite = sauerkrautDeliverySprite[i];
            }


        }
        if (Global.AlpineFondueUnlock != 0)
        {
            // Fondue uses product slot 1: the chunk whose index equals the level is active and all
            // others are hidden, e.g. level 1 shows only chunk 1.
            int fondueUpgradeLevel = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel;
            for (int i = 0; i < chocolateFondueChunk.Length; i++)
            {
                if (i == fondueUpgradeLevel)
                {
                    chocolateFondueChunk[i].SetActive(true);
                }
                else
                {
                    chocolateFondueChunk[i].SetActive(false);
                }

                for (int j = 0; j < chocolateFondueChunk.Length; j++)
                {
                    chocolateFondueChunk[j].GetComponent<SpriteRenderer>().sprite = fonduePlateSprite;
                    // Each fondue chunk takes the shared plate sprite, and its first child takes
                    // the fondue sprite for its own index, so every chunk needs at least one
                    // child.
                    chocolateFondueChunk[j].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fondueSprite[j];

                }
            }


        }
        if (Global.AlpineShorleUnlock != 0)
        {
            // Schorle uses product slot 0; it activates the parent of the matching chunk rather
            // than the chunk itself.
            int beerUpgradeIndex = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].upgradeLevel;
            schorleChunk[beerUpgradeIndex].transform.parent.gameObject.SetActive(true);
        }

        // Runs after all chunks are active, so the sprite pass sees the objects enabled above.
        ChangeItemSpriteAccordingToUpgradeLevel();
    }

    private void AlpineKitchenManagerUpdate()
    {

        if (selectedObject != null)
        {
            // Runs once per selection: doScale is cleared here and is not set back anywhere in
            // this method.
            if (doScale)
            {
                canEnableShadow = true;

                doScale = false;
                // Sauce bottles are recognised by name only; other selected objects leave
                // objectName and the index unchanged.
                if (selectedObject.name.Contains("Ketchup") || selectedObject.name.Contains("Mustard") || selectedObject.name.Contains("Curry"))
                {
                    objectName = selectedObject.name;
                    // Digits are tested in order 0 to 3, so a name with several of them takes the
                    // first match, e.g. "Ketchup10" gives 0; a name with none of them leaves the
                    // index at -1 and no bottle is restored.
                    if (selectedObject.name.Contains("0"))
                    {
                        indexForEnablingSauceBottle = 0;
                    }
                    else if (selectedObject.name.Contains("1"))
                    {
                        indexForEnablingSauceBottle = 1;

                    }
                    else if (selectedObject.name.Contains("2"))
                    {
                        indexForEnablingSauceBottle = 2;

                    }
                    else if (selectedObject.name.Contains("3"))
                    {
                        indexForEnablingSauceBottle = 3;

                    }
                }

            }
        }
        // Fires on the first tick after the selection is released, and only if a sauce bottle
        // index was recorded.
        if (selectedObject == null && canEnableShadow && indexForEnablingSauceBottle != -1)
        {
            canEnableShadow = false;
            // Curry and mustard shadows depend on their unlock flags, while the ketchup shadow is
            // always shown, matching the setup in StartGameplay.
            if (Global.AlpineCurrySauceUnlock != 0)
                currysauceShadow.SetActive(true);
            ketchupShadow.SetActive(true);
            if (Global.AlpineMustardSauceUnlock != 0)
                mustardsauceShadow.SetActive(true);
            // objectName keeps the released bottle's name after selectedObject is cleared, so the
            // right sauce family is picked.
            if (objectName.Contains("Ketchup"))
            {
                // Shows the first object's renderer again in the chunk whose index came from the
                // bottle name; the chunk array needs an entry at that index.
                ketchupChunk[indexForEnablingSauceBottle].obj[0].GetComponent<SpriteRenderer>().enabled = true;

            }
            else if (objectName.Contains("Mustard"))
            {
                mustardChunk[indexForEnablingSauceBottle].obj[0].GetComponent<SpriteRenderer>().enabled = true;

            }
            else if (objectName.Contains("Curry"))
            {
                curryChunk[indexForEnablingSauceBottle].obj[0].GetComponent<SpriteRenderer>().enabled = true;

            }
            // Clearing the index makes the restore a one-time step until a new sauce bottle is
            // selected.
            indexForEnablingSauceBottle = -1;
        }
        // Runs on every tick, whether or not anything is selected.
        SwitchInductionLight();

    }

}
