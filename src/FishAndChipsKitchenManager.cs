/*
 * Runs the fish-and-chips kitchen scene. It lays out appliances and ingredients from the current
 * city's upgrade data, turns pointer presses, drags and releases into picking, moving and dropping
 * kitchen items, and settles deliveries to customers with bills, tips and counters. Picks and
 * drops are decided by raycasting and comparing GameObject names, so scene object names work as
 * the protocol between this class and the scene. Shared fields carry one selection across calls:
 * selectedObject follows the pointer, itemSelected is the hidden source it came from, and moved,
 * matched, isItemSelected and canMatchWithCustomers link the down, drag and up handlers. A release
 * that cannot place the item sets shouldMove, TraverseBack slides the item home, and
 * OnMouseUpCustom1 then restores the scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FishAndChipsKitchenManager : MonoBehaviour {
    /// <summary>
    /// Four skillet sprite names at indexes 0 to 3. Like the other name tables below, these are
    /// public statics, so any script can read them without a manager instance.
    /// </summary>
    public static string[] fryingPanSpritesName = new string[]
    {
        "Skillet_0",
        "Skillet_1",
        "Skillet_2",
        "Skillet_3"
    };
    /// <summary>
    /// Single sprite names for the shadows of the empty plate, the tart, the glass, the call-out
    /// glass and the cod on a plate, kept beside the shadow Sprite fields further down.
    /// </summary>
    public static string crumpetShadowName = "Empty_Plate";
    public static string cherryTartShadowName = "Tart_Shadow";
    public static string ciderShadowName = "GlassShadow";
    public static string ciderShadowNameCallout = "CallOutGlassShadow";
    public static string codOnPlateShadowName = "CODOnPlate_Shadow";
    /// <summary>
    /// Only three cherry-tart entries, so valid indexes are 0 to 2, one fewer than the four-entry
    /// tables around it.
    /// </summary>
    public static string[] cherryTratDeliverySpriteName = new string[]
    {
        "CherryTart_0",
        "CherryTart_1",
        "CherryTart_2"
    };
    public static string[] plateSpritesName = new string[]
    {
        "Plate_0",
        "Plate_1",
        "Plate_2",
        "Plate_3"
    };
    /// <summary>
    /// All four entries hold the same string, so any index from 0 to 3 yields the same ketchup
    /// delivery name.
    /// </summary>
    public static string[] ketchupDeliverySpriteName = new string[]
    {
        "KetchUpSauceOnplate_Picker",
        "KetchUpSauceOnplate_Picker",
        "KetchUpSauceOnplate_Picker",
        "KetchUpSauceOnplate_Picker"
    };
    public static string[] codCookedSpritesName = new string[]
    {
        "CODFish_Cooked_0",
        "CODFish_Cooked_1",
        "CODFish_Cooked_2",
        "CODFish_Cooked_3"
    };
    /// <summary>
    /// As with ketchup, all four mustard delivery entries hold one identical name.
    /// </summary>
    public static string[] mustaredDeliverySpritesName = new string[]
    {
        "MustardSauceOnplate_Picker",
        "MustardSauceOnplate_Picker",
        "MustardSauceOnplate_Picker",
        "MustardSauceOnplate_Picker"
    };
    public static string[] mushyBeansDeliverySpritesName = new string[]
    {
        "MushyPeasOnPlate_0",
        "MushyPeasOnPlate_1",
        "MushyPeasOnPlate_2",
        "MushyPeasOnPlate_3"
    };
    public static string[] ciderDeliverySpritesName = new string[]
    {
        "CiderGlass_0",
        "CiderGlass_1",
        "CiderGlass_2",
        "CiderGlass_3"
    };
    public static string[] ketchupSpriteName = new string[]
    {
        "Ketchup_0",
        "Ketchup_1",
        "Ketchup_2",
        "Ketchup_3"
    };
    public static string[] mustaredSpritesName = new string[]
    {
        "MustardSauce_0",
        "MustardSauce_1",
        "MustardSauce_2",
        "MustardSauce_3"
    };
    
    // Extra waiting time granted per remaining ordered items
    public static float[] increaseWaitingTime = new float[] { 0f, 10f, 15f };
    
    /// <summary>
    /// Customer transform enlarged most recently while an item was dragged over it. The hover code
    /// sets it, and each path that puts every customer scale back clears it.
    /// </summary>
    Transform customerScaledObj;
    /// <summary>
    /// One entry per customer slot. The hover code maps collider names Customer1 to Customer9 onto
    /// indexes 0 to 8 and uses each entry's original X and Y scale to grow that customer by 0.035
    /// and later restore it, so Customer9 needs at least nine entries.
    /// </summary>
    public ScaleCustomers[] scaleCustomers;
    /// <summary>
    /// Plate transform enlarged last while a cod or condiment hovered over it, so a later frame can
    /// shrink it back to platesOrignalScale.
    /// </summary>
    Transform scaledPlatformPlate;
    
    /// <summary>
    /// Result of the last CheckProductDelivery call: the order icon that was enlarged, with the
    /// scale to restore. The drag handler restores it when the pointer leaves the customer, and
    /// OnMouseUpCustom1 restores it once a slide back ends.
    /// </summary>
    ScaledDeliveryItems scaledObj = new ScaledDeliveryItems ();
    /// <summary>
    /// Largest amount added to the original scale of drink, crumpet and cherry tart order icons
    /// while they are hovered. CheckProductDelivery sets it to 0.12 whenever it meets a cherry tart
    /// icon.
    /// </summary>
    float maxScaledSizeOfDeliveryItem = 0.15f;
    /// <summary>
    /// World position a cooked or burnt cod had when it was picked. Each path that returns a cod to
    /// its pan or storage moves it back here.
    /// </summary>
    Vector3 itemPos = new Vector3 (0f, 0f, 0f);
    /// <summary>
    /// Growth factor for a hovered order icon. Plate-product icons are clamped to at most original
    /// × 1.07, and the others to original + maxScaledSizeOfDeliveryItem. For an original of 0.5 the
    /// plate cap is 0.535.
    /// </summary>
    float scaleOnDrag = 1.07f;
    /// <summary>
    /// Base scale every slab returns to. A hovered plate that still lacks the dragged ingredient
    /// goes up by 0.05, to 0.91.
    /// </summary>
    float platesOrignalScale = 0.86f;
    /// <summary>
    /// Used as the z of every screen point passed to ScreenToWorldPoint, which is the distance in
    /// front of the camera at which the held item is placed. The press position is stored with this
    /// z so the drag handler can compare like with like.
    /// </summary>
    float scaleOffset = 20f;
    /// <summary>
    /// Screen pixels the held item is raised above the pointer so the finger does not cover it.
    /// StartGameplay replaces the 50 using integer arithmetic on the screen height: 7% on phones
    /// and 3.5% on tablets. For a screen 1920 px tall that gives 1920 × 7 / 100 = 134 on a phone
    /// and 1920 × 7 / 200 = 67 on a tablet.
    /// </summary>
    float offsetY = 50f;
    /// <summary>
    /// One-shot gate for the per-frame scaling. The update method acts once and sets it false, and
    /// each path that drops, returns or destroys the selection sets it true again for the next
    /// pick.
    /// </summary>
    bool doScale = true;
    /// <summary>
    /// Place ID of the last coin in an unbroken left-to-right run of pickups, or -1 when no run is
    /// active. The coin branch of OnMouseDownCustom updates it.
    /// </summary>
    int coinIndex = -1;
    /// <summary>
    /// True by default. A successful delivery, a discard or loading a pan sets it false, which
    /// skips the feedback sounds at the end of the press and release handlers; those handlers then
    /// set it back to true.
    /// </summary>
    bool wrongDelivery = true;
    
    /// <summary>
    /// Backing field for instance. Awake stores the first manager that wakes and keeps it when a
    /// later one wakes.
    /// </summary>
    private static FishAndChipsKitchenManager _instance;
    
    /// <summary>
    /// World target that the flying collectable coins head for when a coin is tapped.
    /// </summary>
    public Transform targetPosForCollectable;
    
    /// <summary>
    /// Only InputType.SelectAndPut has a case in the down, drag and up switches, so with any other
    /// value the item logic inside those switches is skipped.
    /// </summary>
    public InputType inputType;
    
    public GameObject pauseBtn;
    Vector2 destinationPos = Vector2.zero;
    /// <summary>
    /// Shows the charge as a minus amount, such as "-12", whenever HandleDustBin discards
    /// something.
    /// </summary>
    public Text scoreDeduction;
    /// <summary>
    /// Receives the "DeductTrigger" trigger right after scoreDeduction's text is set, so the charge
    /// animates on each discard.
    /// </summary>
    public Animator scoreDeductionAnimator;
    /// <summary>
    /// While this is active, presses and drags are ignored and OnMouseUpCustom1 returns before its
    /// drop logic.
    /// </summary>
    public GameObject resultScreen;
    /// <summary>
    /// The object following the pointer, or null when nothing is held. Cooked and burnt cod are the
    /// real scene objects and are returned after use. Plates, condiments, chips, drinks, crumpets
    /// and tart slices are Instantiate clones that are destroyed on release.
    /// </summary>
    public GameObject selectedObject;
    /// <summary>
    /// The scene object a clone was copied from. It is hidden while the clone is dragged, then
    /// shown again, reset or used up when the drag ends. CheckProduct receives this object, not the
    /// clone.
    /// </summary>
    public GameObject itemSelected;
    /// <summary>
    /// Dustbin root. Its "open" and "close" children swap while a dragged item hovers it, and its
    /// BoxCollider is switched on when the onboarding steps finish.
    /// </summary>
    public GameObject dustbin;
    /// <summary>
    /// Indexed by the batter appliance's upgrade level. StartGameplay copies the chosen entry's
    /// plain and with-cod sprites onto the batter slots.
    /// </summary>
    public Beerbatter[] beerbatter;
    
    // Storages(Containers that collect CodCooked and CodBurnt)
    public Transform[] storage;
    public GameObject[] storageParticle;
    
    // Food Warmer
    public GameObject[] foodWarmerSprites;
    
    // HandCutChips
    public GameObject[] handCutChipsTissue;
    
    //Nob Beverage
    public GameObject[] nobOnBeverage;
    public GameObject[] nobOffBeverage;
    /// <summary>
    /// Parent whose child N is the ketchup stack shadow for ingredient level N. The shadow is
    /// hidden while ketchup is carried and shown again when the bottle comes back.
    /// </summary>
    public GameObject kechupChunkShadow;
    public GameObject mustardChunkShadow;
    /// <summary>
    /// Spoon in the mushy-beans bowl. It is hidden while the beans are carried and shown again when
    /// they are placed, discarded or returned.
    /// </summary>
    public GameObject mushybeansOnBowlSpoon;
    public GameObject mushybeansShadow;
    
    // Bool to check if item Scaled
    bool isObjScaled;
    /// <summary>
    /// Base scales of order icons: index 0 for plate products (IDs 531 to 546), 1 for the drink
    /// (548), 2 for the crumpet (547) and 3 for the cherry tart (549). CheckProductDelivery clamps
    /// against these values and ResetCustomerOrderScale writes them back, so at least four entries
    /// are needed.
    /// </summary>
    public float[] deliveryItemOrignalScale;
    
    /// <summary>
    /// Indexed by the cod ingredient's upgrade level. Sprite 0 of the chosen entry is what a pan
    /// shows once battered cod starts cooking.
    /// </summary>
    public FryingPanIngredientsCombinations[] fryingPanCodCombination;
    
    //IngredientChunk
    public IngredientChunk[] plateChunk;
    /// <summary>
    /// Indexed by the cod ingredient's upgrade level. StartGameplay activates the chosen entry's
    /// objects, and tapping a "CodChunk_" collider fills the raw batter slots.
    /// </summary>
    public IngredientChunk[] codChunk;
    /// <summary>
    /// Each condiment chunk array is indexed by that ingredient's upgrade level. StartGameplay
    /// activates every object of the chosen entry, a pick clones obj[1], and a return re-enables
    /// the renderer of obj[0].
    /// </summary>
    public IngredientChunk[] ketchupChunk;
    public IngredientChunk[] mustardChunk;
    public IngredientChunk[] mushyBeansChunk;
    
    /// <summary>
    /// Per batter slot, from index 0 upward: the lock art, the raw battered cod shown after tapping
    /// cod, and the batter bowl. StartGameplay unlocks slots 1 to capacity - 1.
    /// </summary>
    public GameObject[] beerBatterlock;
    public GameObject[] beerBatterCodRaw;
    public GameObject[] beerBatter;
    /// <summary>
    /// Plate slots. Each has PlateDetails and a child named "Item", reached both by Find("Item")
    /// and by GetChild(0), whose ProductManager records the ingredients on that plate. The Item
    /// therefore has to stay the first child.
    /// </summary>
    public Transform[] slab;
    public GameObject[] plateParticleObject;
    public ParticleSystem[] pastaReadyParticleObject;
    /// <summary>
    /// Lock overlays, hidden for every slab within the current slab capacity.
    /// </summary>
    public GameObject[] slabLock;
    /// <summary>
    /// Frying pans. Each carries FryingPanDetails, and child 0 is the cod cooking on it.
    /// </summary>
    public Transform[] fryingPan;
    /// <summary>
    /// Parent of the pans; Awake forces it active.
    /// </summary>
    public Transform fryingPanParentObj;
    public GameObject[] ingredientCookable;
    
    // Pan sprite According to Upgrade levels
    public Sprite[] fryingPanSprites;
    
    // Sprites with shadow according to upgrade levels
    public Sprite crumpetShadow;
    public Sprite cherryTartShadow;
    /// <summary>
    /// Shadow sprite given to the first child of a cod already on a plate when plate sprites are
    /// refreshed.
    /// </summary>
    public Sprite CodOnPlateShadow;
    public Sprite ciderShadow;
    public Sprite ciderShadowCallout;
    
    // Cherry Trat sprites According to upgrade levels
    public Sprite[] cherryTratDeliverySprite;
    
    /// <summary>
    /// Cherry tart refill prompt. The release handlers show it when no tarts are left and hide it
    /// when the refill button is released on.
    /// </summary>
    public GameObject refillSpecialItem;
    
    // Deep fryer
    public GameObject deepFryer;
    
    // CrumpetPan
    public GameObject crumpetPan;
    
    /*
     * Plate Sprite according to upgrade levels
     */
    public Sprite[] plateSprites;
    
    /*
     * Ketchup Sprites according to upgrade levels
	 */
    public Sprite[] ketchupDeliverySprite;
    
    /*
     * CodCooked sprites according to upgrade levels
     */
    public Sprite[] codCookedSprites;
    
    /*
     * Mustard Sprites according to upgrade levels
     */
    public Sprite[] mustaredDeliverySprites;
    
    /*
     * MushyBeans Sprites according to upgrade levels
	 */
    public Sprite[] mushyBeansDeliverySprites;
    
    /*
     * Cider Sprites according to level
     */
    public Sprite[] ciderDeliverySprites;
    
    // Normal Sprites according to upgrade levels
    public Sprite[] ketchupSprite;
    public Sprite[] mustaredSprites;
    
    // To make the moved item upward by offsetY
    Vector3 mousePositionPressed;
    /// <summary>
    /// Pointer position with offsetY added. It is converted to world space to place the dragged
    /// item.
    /// </summary>
    Vector3 mousePositionMoved;
    /// <summary>
    /// Pointer position without the offset. It is compared with mousePositionPressed to tell
    /// whether the pointer has moved yet.
    /// </summary>
    Vector3 mousePositionMoved1;
    /// <summary>
    /// Scale of the held object when it was picked. It is written back before the object is
    /// destroyed or returned, and reset to 0 afterwards. For slab picks it comes from the source
    /// plate, not from the clone.
    /// </summary>
    float scaleX;
    float scaleY;
    
    /*
     *	Check whether item is selected or not 
     */
    public bool isItemSelected = false;
    /// <summary>
    /// Becomes true on the first drag frame in which the pointer leaves its press position. The
    /// release handler treats true as a drop and false as a tap.
    /// </summary>
    bool moved = false;
    /// <summary>
    /// Set by CheckProduct when a customer accepts the delivery. The handlers read it right after
    /// calling CheckProduct and clear it at the end of each release.
    /// </summary>
    bool matched = false;
    /// <summary>
    /// Set when a deliverable (plate, drink, crumpet or tart slice) is picked. A drop or tap on a
    /// customer calls CheckProduct only while it is true, and it is cleared after that attempt, so
    /// one pick gets one delivery try.
    /// </summary>
    bool canMatchWithCustomers = false;
    
    // CherryTart tray
    public BoxCollider cherryTratTray;
    /// <summary>
    /// Hit of the last drop raycast, shared by both release handlers. The drag handler uses its own
    /// local of the same name.
    /// </summary>
    public RaycastHit hit1;
    
    // To check refill button Pressed
    bool isRefillButtonPressed;
    
    /// <summary>
    /// Read together with ProductManager.added in resetSelected to decide whether a non-cod item is
    /// destroyed there. The put and reset paths clear it.
    /// </summary>
    bool checkWithPlate = false;
    
    // Used to make sure SFX is played at proper time
    bool shouldPlaySFX = false;
    /// <summary>
    /// Set when a plate that has a sprite is picked. OnMouseUpCustom1 plays the plate put-down
    /// sound only while it is true, and the drag handler likewise sets shouldPlaySFX once the
    /// pointer really moves.
    /// </summary>
    bool playPlatePutDownSound = false;
    
    /// <summary>
    /// Set by release paths that could not place the held item. OnMouseUpCustom consumes it by
    /// starting TraverseBack.
    /// </summary>
    public bool shouldMove;
    
    /// <summary>
    /// Plate deliveries counted since the first one that opened a 5-second window.
    /// CheckServe3CodIn5Seconds reads it and clears it when the window closes.
    /// </summary>
    int currentServeCodIn5Seconds = 0;
    
    /// <summary>
    /// Static slab index, -1 for none. ResetProgress sets it back to -1.
    /// </summary>
    public static int selectedSlab = -1;
    
    // Awake()
    void Awake() 
    {
        // Only the first manager to wake becomes the instance. A later one still runs its own
        // Awake, but the static keeps pointing at the first.
        if (_instance == null) {
            _instance = this;
        }
        
        // Unlock flags are refreshed only when the menu system is already in the in-game state. In
        // other states the appliances keep their scene setup.
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
            CheckForItemUnlocking (Global.levelNumber);
        }
        
        // The pan parent is forced active so the pans exist before StartGameplay enables
        // individual ones.
        fryingPanParentObj.gameObject.SetActive (true);
        // Clears the tap flag that OnMouseDownCustom sets and OnMouseUpCustom clears.
        Global.isTapped = false;
    }
    
    // Get Instance
    public static FishAndChipsKitchenManager instance {
        // Falls back to a scene search when no manager is stored, including when the stored one
        // was destroyed, which Unity's null comparison reports as null. Returns null if the scene
        // holds no manager.
        get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType<FishAndChipsKitchenManager> ();
            }
            return _instance;
        }
    }
    
    // OnEnable()
    void OnEnable() 
    {
        // The kitchen's per-frame work is driven by the menu system's static update event rather
        // than by Unity's Update, so it runs only while that event fires and this component is
        // enabled.
        MenuSystem.OnUpdate += FishAndChipsKitchenManagerUpdate;
    }
    
    // OnDisble()
    void OnDisable() 
    {
        // Unsubscribing here stops the static event from calling into a disabled or destroyed
        // manager.
        MenuSystem.OnUpdate -= FishAndChipsKitchenManagerUpdate;
    }
    
    
    void Start() 
    {
        // The HUD value is set in every state, but the level layout is built only in the in-game
        // state.
        PlayerExperience.SetHUDValue ();
        
        //To check whether its InGameState
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState) {
            this.StartGameplay ();
        }
    }
    
    
    /*
     *	Functions to start the gameplay
     */
    void StartGameplay () 
    {
        // Lays out the level from upgrade data for Global.cityID. Each block reads an upgrade
        // level and uses it to pick a capacity or an art set. The appliance indexes used here are
        // 2 slabs, 3 pans, 0 drink dispensers, 1 plates, 4 batter and 6 food warmer, and the
        // ingredient indexes are 1 cod, 0 ketchup, 3 mustard and 4 mushy beans.
        PlayerExperience.CalculatePlayerExperience ();

        //Activate slabs according to upgrades
        ApplianceUpgrade applianceLevels;
        // capacity[upgradeLevel] slabs from index 0 are shown, tinted plain white and unlocked.
        // For example, level 1 with capacities {2, 3, 4} shows slabs 0 to 2. Slabs past the
        // capacity keep whatever state the scene gave them.
        applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [2];
        int applianceCapacity = applianceLevels.capacity [applianceLevels.upgradeLevel];
        for (int i = 0; i < applianceCapacity; i++) {
            slab [i].gameObject.SetActive (true);
            slab [i].gameObject.GetComponent<SpriteRenderer> ().color = new Color32 (255, 255, 255, 255);
            slabLock [i].SetActive (false);
        }
            
        
        // Activate frying pans according to upgrades
        applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [3];
        // Every unlocked pan gets the same sprite, chosen by the pan appliance's upgrade level,
        // and is flagged unlocked so that tapping batter can load it.
        applianceCapacity = applianceLevels.capacity [applianceLevels.upgradeLevel];
        for (int i = 0; i < applianceCapacity; i++) {
            fryingPan [i].gameObject.SetActive (true);
            fryingPan [i].GetComponent<FryingPanDetails> ().isUnlocked = true;
            fryingPan [i].gameObject.GetComponent<SpriteRenderer> ().sprite = fryingPanSprites [UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [3].upgradeLevel];
        }
        
        
        // Activate Beverages According to upgrades
        applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [0];
        // Each dispenser within capacity has its parent shown and is set up by BeverageManager as
        // a main drink dispenser.
        applianceCapacity = applianceLevels.capacity [applianceLevels.upgradeLevel];
        for (int i = 0; i < applianceCapacity; i++) {
            BeverageManager.instance.colaDispencer [i].transform.parent.gameObject.SetActive (true);
            BeverageManager.instance.SetMainBeverageDispenser (i);
        }
        
        // Activate plate according to upgrades
        for (int i = 0; i < plateChunk [UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [1].upgradeLevel].obj.Length; i++) {
            plateChunk [UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [1].upgradeLevel].obj [i].SetActive (true);
        }
        
        // Activate Cod ingredient according to upgrades
        for (int i = 0; i < codChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++) {
            codChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj [i].SetActive (true);
        }
        
        // Activate Ketchup according to upgrades
        for (int i = 0; i < ketchupChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; i++) {
            ketchupChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj [i].SetActive (true);
        }
        // The ketchup shadow parent has one child per level, and only the current level's child is
        // turned on here.
        kechupChunkShadow.transform.GetChild (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel).gameObject.SetActive (true);
        
        // Activate Mustard ingredient according to upgrades
        if (Global.FishAndChipsMustardUnlock != 0) {
            for (int i = 0; i < mustardChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++) {
                mustardChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj [i].SetActive (true);
            }
            mustardChunkShadow.transform.GetChild (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel).gameObject.SetActive (true);
        }
        
        
        // Activate Mushybeans ingredient according to upgrades
        if (Global.FishAndChipsMushyBeansUnlock != 0) {
            for (int i = 0; i < mushyBeansChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].upgradeLevel].obj.Length; i++) {
                mushyBeansChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].upgradeLevel].obj [i].SetActive (true);
            }
            // Locked mushy beans also have their spoon and shadow hidden, so nothing on the
            // counter hints at them.
            mushybeansOnBowlSpoon.SetActive (true);
            mushybeansShadow.SetActive (true);
        } else {
            mushybeansOnBowlSpoon.SetActive (false);
            mushybeansShadow.SetActive (false);
        }
        
        
        /*
         *	Activate Cod and CodBatter according to upgrades
         */
        for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].capacity [UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [4].upgradeLevel]; i++) {
            if (i != 0) {
                beerBatterlock [i].SetActive (false);
                beerBatter [i].SetActive (true);
            }
        }
        // Sprites come from the current batter level's set, slot i taking sprite i. The loop
        // bounds come from that set, so its arrays must not be longer than beerBatter and
        // beerBatterCodRaw.
        int temp1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [4].upgradeLevel;
        for (int i = 0; i < beerbatter [temp1].beerbatterSprite.Length; i++) {
            beerBatter [i].GetComponent<SpriteRenderer> ().sprite = beerbatter [temp1].beerbatterSprite [i];
        }
        for (int i = 0; i < beerbatter [temp1].beerbatterSpriteWithCod.Length; i++) {
            beerBatterCodRaw [i].GetComponent<SpriteRenderer> ().sprite = beerbatter [temp1].beerbatterSpriteWithCod [i];
        }
        
        /*
         *	To calculate item scale offset according to the device screen height 
         */
        if (Global.isTablet) {
            // Tablets use half the phone offset; the offsetY field shows a worked value.
            offsetY = (Screen.height * 7) / 200;
        } else {
            offsetY = (Screen.height * 7) / 100;
        }
        
        // Brings the sprites of ingredients already sitting on plates in line with the current
        // ingredient levels.
        ChangeItemSpriteAccordingToUpgradeLevel ();

        //Food Warmer
        applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
        int upgradeLevel = applianceLevels.upgradeLevel;
        int capacity = applianceLevels.capacity[upgradeLevel];
        if (Global.FishAndChipsFoodWarmerUnlock != 0) {
            // Only the warmer sprite for the current capacity is turned on, at index capacity - 1,
            // so the capacity must be at least 1 once the warmer is unlocked.
            foodWarmerSprites[capacity - 1].SetActive(true);
        }
    }
    
    /*
     *	Function that used for scaling objects
     */
    void FishAndChipsKitchenManagerUpdate () 
    {
        // Acts once per selection. The first call that sees a held object while doScale is true
        // clears the flag and sets the scale by name. Cod, plate Items and tart slices keep their
        // scale, crumpets become 0.5, the drink becomes 1, and every other name gets its own
        // current scale back, which changes nothing. A crumpet picked at 0.8 is therefore shown at
        // 0.5 from the next update, while its saved scale stays 0.8.
        if (selectedObject != null) {
            if (doScale) {
                doScale = false;
            
                float scaleOfCodCooked = 1.15f;
                float scaleOfPlate = 1.75f;
                float scaleOfCrumpet = 2.5f;
                // Order matters: a name containing "CodCooked" is settled before the crumpet and
                // drink tests, and "Item" must match exactly.
                if (selectedObject.name.Contains("CodCooked") || selectedObject.name.Equals("Item") || selectedObject.name.Equals("Item(Clone)")) {
                } else if (selectedObject.name.Contains("Crumpet") || selectedObject.name.Contains("SpecialItem2")) {
                    if (selectedObject.name.Contains("Crumpet")) {
                        selectedObject.transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
                    }
                } else if (selectedObject.name.Contains("Main Beverage")) {
                    selectedObject.transform.localScale = new Vector3 (1, 1, 1);
                } else if (selectedObject.name.Contains("Ketchup") && selectedObject.name.Contains("Mustard") && selectedObject.name.Contains("MushyBeans")) {
                    selectedObject.transform.localScale = new Vector3 (selectedObject.transform.localScale.x, selectedObject.transform.localScale.y, selectedObject.transform.localScale.z);
                } else {
                    selectedObject.transform.localScale = new Vector3 (selectedObject.transform.localScale.x, selectedObject.transform.localScale.y, selectedObject.transform.localScale.z);
                }
            }
        }
    }
    
    /*
     *	Function for Mouse down
     */
    public void OnMouseDownCustom () 
    {
        // Both sound flags start false on each press. Picking a plate or dragging sets them again
        // before OnMouseUpCustom1 reads them.
        playPlatePutDownSound = false;
        shouldPlaySFX = false;
        // While the result screen is shown, a press does nothing at all, not even setting the tap
        // flag.
        if (resultScreen.activeSelf)
            return;
        
        isObjScaled = false;
        
        /*
         *	Item selection already done on OnMouseDown, and that's why to write the other function like OnMouseDrag() and OnMouseUp(), this function is created to select the item only.
         */
        Global.isTapped = true;
        GameObject prevScaledObj = null;
        GameObject selectedObj = null;
        GameObject ourIngredinetBtn = null;
        // One ray from the pointer through the main camera decides the press. Every branch below
        // compares the name of the first collider that ray hits.
        Ray mouseRay = Camera.main.ScreenPointToRay (Input.mousePosition);
        RaycastHit rhit;
        if (Physics.Raycast (mouseRay, out rhit)) {
            // Remembered so that the release opens the refill popup only when the press also began
            // on the refill button.
            if (rhit.collider.gameObject.name.Equals("CherryTartRefillButton")) {
                isRefillButtonPressed = true;
            }
            
            // A hit on the background overlay ends the press here, before the refill popup is
            // closed.
            if (rhit.collider.gameObject.name.Equals("BG Overlay")) {
                return;
            }
            
            /*
             *	Disables refill popup if clicked elsewhere
             */
            if (!rhit.collider.gameObject.name.Equals("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                InGameState.instance.DisableRefillPopupNotPurchased();
            }
            
            /*
             *	If can't go to Customer and Appliance /when customer is going at the time
             */
            if (!GameManager.canGoInside && !rhit.collider.gameObject.name.Equals("Coin_Gold"))
                return;
            
            // Everything from here to the end of the item switch runs only when nothing is held at
            // the start of the press, so each press makes at most one pick.
            if (selectedObject == null) {
                // Tapping raw battered cod moves one of them onto a frying pan. Outside onboarding
                // this always runs; during onboarding it runs only at the tap-on-batter step.
                if (rhit.collider.gameObject.name.Contains("BeerBatter_Cod_Raw")) {
                    // Trigger the OnBoarding if the player came into Gameplay for the first time
                    if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnbeerBatter)) {
                        // shouldPut ends false when at least one raw battered cod is showing, and
                        // only then is a pan loaded. With no raw cod the tap does nothing.
                        bool shouldPut = true;
                        
                        // Checks slots 0 up to the batter upgrade level, for example slots 0 and 1
                        // at level 1.
                        for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel + 1; i++) {
                            if (beerBatterCodRaw [i].activeSelf) {
                                shouldPut = false;
                                break;
                            }
                        }
                        if (!shouldPut) {
                            ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [3];
                            int capacity = applianceUpgrade.capacity [applianceUpgrade.upgradeLevel];
                            // Clearing wrongDelivery keeps the end-of-press sounds quiet, because
                            // the pick and coaster effects already play here.
                            wrongDelivery = false;
                            SoundManager.sound_ID = 3;
                            SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                            SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
                            // The first pan that is active, empty and unlocked within the pan
                            // capacity takes the cod. The first showing raw cod is hidden, the pan
                            // starts cooking, and its child 0 is renamed "BeerBatter_CodCooking"
                            // with the cooking sprite for the cod level. The break means one tap
                            // fills at most one pan; if every pan is busy nothing is used up,
                            // although the sounds have played.
                            for (int j = 0; j < capacity; j++) {
                                if (fryingPan [j].gameObject.activeSelf) {
                                    FryingPanDetails panDetails = fryingPan [j].GetComponent<FryingPanDetails> ();
                                    if (panDetails.IsEmpty && panDetails.IsUnlocked) {
                                        for (int beerBatter_cod = 0; beerBatter_cod < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel + 1; beerBatter_cod++) {
                                            if (beerBatterCodRaw [beerBatter_cod].activeSelf) {
                                                beerBatterCodRaw [beerBatter_cod].SetActive (false);
                                                break;
                                            }
                                        }
                                        
                                        panDetails.IsEmpty = false;
                                        panDetails.enabled = true;
                                        panDetails.startNow ();
                                        fryingPan [j].GetChild (0).gameObject.SetActive (true);
                                        fryingPan [j].GetChild (0).gameObject.name = "BeerBatter_CodCooking";
                                        fryingPan [j].GetChild (0).GetComponent<SpriteRenderer> ().sprite = fryingPanCodCombination [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].sprite [0];
                                        break;
                                    }
                                }
                            }
                        }
                        
                        // Onboarding moves on to waiting for the fry whenever its current step is
                        // tap-on-batter, whether or not a pan was loaded.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnbeerBatter) {
                            OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.TapOnbeerBatter);
                            OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.WaitForFryCod);
                        }
                    }
                } else if (rhit.collider.gameObject.name.Equals("Coin_Gold")) {
                    // Used to trigger the Onboarding while the first time and for pickup of first coin
                    if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.firstEarningMsg)) {
                        Transform target = rhit.collider.gameObject.transform.parent;
                        GameObject coinObj = rhit.collider.gameObject;
                        CoinValue coinValue = coinObj.GetComponent<CoinValue>();
                        GenerateCollectableCoins.instance.isMenuHUD = false;
                        // Each of the four place names C1 to C4 launches 10 flying coins toward
                        // targetPosForCollectable. A coin under any other parent launches none,
                        // but it is still credited below if its place is known.
                        if (coinObj.transform.parent.transform.name.Equals("C1")) {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        } else if (coinObj.transform.parent.transform.name.Equals("C2")) {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        } else if (coinObj.transform.parent.transform.name.Equals("C3")) {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        } else if (coinObj.transform.parent.transform.name.Equals("C4")) {
                            GenerateCollectableCoins.instance.GenerateCoinsInGame (10, rhit.collider.gameObject.transform.position, targetPosForCollectable.position);
                        }
                        
                        // playing SFX
                        SoundManager.instance.PlaySFX (SoundState.SFX_COIN_PICK);
                        
                        // The coin pays out only if its parent is one of the spawn handler's place
                        // transforms. The first matching place is settled and the loop stops.
                        for (int i = 0; i < CustomerSpawnHandler.instance.placeDetails.Count; i++) {
                            if (CustomerSpawnHandler.instance.placeDetails [i].PlaceTransform == target) {
                                // Coins and XP come from the coin's own CoinValue, and the XP goes
                                // both to the player and to the total earned.
                                GameManager.coinsCollected += coinValue.amount;
                                PlayerExperience.PX += coinValue.XP;
                                Global.totalXPEarned += coinValue.XP;
                                // Builds a left-to-right run. A coin whose place ID is one more
                                // than coinIndex extends the run, and anything else resets it to
                                // -1. Picking places 0, 1, 2, 3 in order ends with coinIndex 3 and
                                // sets the mission flag. Picking 0 and then 2 resets to -1, after
                                // which only a place-0 coin can start a new run.
                                if (coinValue.placeID == coinIndex + 1) {
                                    coinIndex = coinValue.placeID;
                                } else {
                                    coinIndex = -1;
                                }
                                if (coinIndex == 3) {
                                    Global.isCollectMoneyOf4PeopleFromLeftToRight = true;
                                    MissionSystemManager.instance.CheckMissions ();
                                }
                                //Calculate XP
                                PlayerExperience.CalculatePlayerExperience ();
                                // The place is freed and the customer record marked as paid.
                                // Zeroing the amount and setting placeID to -1 stops
                                // CheckAllCoinsCollected from counting this coin again.
                                CustomerSpawnHandler.instance.placeDetails [i].IsBusy = false;
                                CustomerSpawnHandler.instance.placeDetails [i].PlaceTransform = target;
                                CustomerHandler.instance.customerDetails [CustomerSpawnHandler.instance.placeDetails [i].CustomerID].IsCoinCollected = true;
                                coinValue.amount = 0;
                                coinValue.placeID = -1;
                                coinObj.SetActive (false);
                                // The coin's first child is hidden too when it is still showing.
                                if (coinObj.transform.GetChild (0).gameObject.activeSelf) {
                                    coinObj.transform.GetChild (0).gameObject.SetActive (false);
                                }
                                
                                // To reset customer index in placeDetails
                                CustomerSpawnHandler.instance.placeDetails [i].CustomerID = -1;
                                /*
                                 * If onboarding playing complete the ongoing messages
                                 */
                                if (OnBoarding.instance.onBoardingPlaying) {
                                    OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.firstEarningMsg);
                                    OnBoarding.instance.onBoardingPlaying = false;
                                    OnBoarding.instance.disableTimer = false;
                                    OnBoarding.instance.spawnSecondCustomerForOnBoarding = true;
                                    dustbin.GetComponent<BoxCollider>().enabled = true;
                                    CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
                                }
                                break;
                            }
                        }
                    }
                }
                
                switch (inputType) {
                case InputType.SelectAndPut:
                    // A slab plate is any name containing "Plate" that is not a "PlateChunk".
                    // Tapping it lifts its Item when the Item has a sprite or a sprite name, and
                    // hides the slab's own sprite while the Item is carried.
                    if (rhit.collider.gameObject.name.Contains("Plate") && !rhit.collider.gameObject.name.Contains("PlateChunk")) {
                        if (selectedObject != null && !selectedObject.name.Contains("Item")) {
                            PutSelectedToTarget (rhit.collider.transform);
                        } else {
                            if (!string.IsNullOrEmpty (rhit.collider.transform.GetChild (0).GetComponent<ProductManager> ().spriteName) || rhit.collider.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite != null) {
                                rhit.collider.transform.GetComponent<SpriteRenderer> ().enabled = false;
                                SelectItemFromSlab (rhit.collider.transform.GetChild (0));
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals ("PlateChunk_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [1].upgradeLevel)) {
                        // Activate the tap on Plate onboarding popup
                        if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateFishAndChips)) {
                            ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [2];
                            int slabCapacity = applianceUpgrade.capacity [applianceUpgrade.upgradeLevel];
                            for (int i = 0; i < slabCapacity; i++) {
                                if (slab [i].gameObject.activeSelf) {
                                    Transform t = slab [i].transform;
                                    bool isEmpty = t.GetComponent<PlateDetails> ().isEmpty;
                                    bool isUnlocked = t.GetComponent<PlateDetails> ().isUnlocked;
                                    if (isEmpty && isUnlocked) {
                                        t.GetComponent<PlateDetails> ().isEmpty = false;
                                        t.Find ("Item").GetComponent<SpriteRenderer> ().enabled = true;
                                        t.Find ("Item").GetComponent<SpriteRenderer> ().sprite = rhit.collider.gameObject.GetComponent<SpriteRenderer> ().sprite;
                                        t.Find ("Item").GetComponent<ProductManager> ().canPutIngredients = true;
                                        
                                        int upgradeLevel1 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [1].upgradeLevel;
                                        t.Find ("Item").GetComponent<ProductManager> ().productPrice = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [1].capacity [upgradeLevel1];
                                        SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
                                        break;
                                    }
                                }
                            }
                        }
                        // Onboarding moves to the drag-cod step whenever it was at the tap-plate
                        // step.
                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnPlateFishAndChips) {
                            OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.TapOnPlateFishAndChips);
                            OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.DragCodToPlateAndServeItToCustomer);
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("CodChunk_")) {
                        // Tap on cod onboarding popup
                        if (!OnBoarding.instance.onBoardingPlaying || (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnCod)) {
                            for (int beerBatter_cod = 0; beerBatter_cod < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel + 1; beerBatter_cod++) {
                                if (!beerBatterCodRaw [beerBatter_cod].activeSelf) {
                                    beerBatterCodRaw [beerBatter_cod].SetActive (true);
                                }
                                SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                            }
                            
                            // Onboarding then moves from tap-on-cod to tap-on-batter.
                            if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.TapOnCod) {
                                OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.TapOnCod);
                                OnBoarding.instance.DisplayInGameOnBoarding (InGameBoardingIDs.TapOnbeerBatter);
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals("Ketchup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel) || rhit.collider.gameObject.name.Equals("Mustard_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel) || rhit.collider.gameObject.name.Equals("MushyBeans_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].upgradeLevel)) {
                        // CondiMents selection
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            if (rhit.collider.gameObject.name.Equals("Ketchup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel)) {
                                if (selectedObject == null) {
                                    // The press position is stored with z = scaleOffset, and the
                                    // drag handler compares against it to detect movement.
                                    mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    // A clone of obj[1] from the current ketchup set is what gets
                                    // dragged, tilted to -150° about z. The shadow and the sprite
                                    // of the hit collider's parent are hidden so the bottle looks
                                    // lifted, and the clone's scale is saved for the restore.
                                    selectedObject = Instantiate (ketchupChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel].obj [1], ketchupChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel].obj [1].transform.position, Quaternion.identity) as GameObject;
                                    selectedObject.transform.localEulerAngles = new Vector3 (0, 0, -150);
                                    kechupChunkShadow.transform.GetChild (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel).gameObject.SetActive (false);
                                    rhit.collider.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
                                    scaleX = selectedObject.transform.localScale.x;
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                                }
                            } else if (rhit.collider.gameObject.name.Equals("Mustard_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel)) {
                                if (selectedObject == null) {
                                    mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    // Same pattern as ketchup, keyed by the mustard level.
                                    selectedObject = Instantiate (mustardChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel].obj [1], mustardChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel].obj [1].transform.position, Quaternion.identity) as GameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    mustardChunkShadow.transform.GetChild (UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel).gameObject.SetActive (false);
                                    scaleY = selectedObject.transform.localScale.y;
                                    selectedObject.transform.localEulerAngles = new Vector3 (0, 0, -150);
                                    rhit.collider.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
                                    SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                                }
                            } else if (rhit.collider.gameObject.name.Equals ("MushyBeans_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].upgradeLevel)) {
                                if (selectedObject == null) {
                                    mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                    moved = false;
                                    // Mushy beans tilt to -54° and hide the bowl spoon instead of
                                    // a shadow, so their stack sprite stays visible.
                                    selectedObject = Instantiate (mushyBeansChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj [1], mushyBeansChunk [UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj [1].transform.position, Quaternion.identity) as GameObject;
                                    scaleX = selectedObject.transform.localScale.x;
                                    selectedObject.transform.localEulerAngles = new Vector3 (0, 0, -54);
                                    mushybeansOnBowlSpoon.SetActive (false);
                                    scaleY = selectedObject.transform.localScale.y;
                                    SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                                }
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Equals("CodCooked")) {
                        // To select codCooked
                        if (selectedObject == null) {
                            // A cooked cod is dragged as the real object, not as a clone. itemPos
                            // keeps its start so it can be put back, and the cod jumps to the
                            // pointer straight away.
                            mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            moved = false;
                            itemPos = rhit.collider.transform.position;
                            selectedObject = rhit.collider.gameObject;
                            scaleX = rhit.collider.transform.localScale.x;
                            scaleY = rhit.collider.transform.localScale.y;
                            
                            selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
                            // From a pan, the pan is told the cod is in hand. From storage, the
                            // storage's child 1 is hidden.
                            if (selectedObject.transform.parent != null) {
                                if (rhit.collider.transform.parent.GetComponent<FryingPanDetails> ()) {
                                    rhit.collider.transform.parent.GetComponent<FryingPanDetails> ().isIngredientInHand = true;
                                } else if (selectedObject.transform.parent.name.Contains ("Storage")) {
                                    selectedObject.transform.parent.GetChild (1).gameObject.SetActive (false);
                                }
                            }
                            SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("HandCutChips_")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            if (selectedObject == null) {
                                // Chips are cloned. The tissue that is hidden is chosen by the
                                // first digit found in the hit name, checked in the order 0, 1, 2,
                                // so "HandCutChips_1" hides tissue 1.
                                SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                                mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate (rhit.collider.gameObject, rhit.collider.gameObject.transform.position, Quaternion.identity) as GameObject;
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                rhit.transform.parent.GetComponent<SpriteRenderer> ().enabled = false;
                                if (rhit.collider.gameObject.name.Contains ("0")) {
                                    handCutChipsTissue [0].SetActive (false);
                                } else if (rhit.collider.gameObject.name.Contains ("1")) {
                                    handCutChipsTissue [1].SetActive (false);
                                } else if (rhit.collider.gameObject.name.Contains ("2")) {
                                    handCutChipsTissue [2].SetActive (false);
                                }
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("Storage")) {
                        /*
                         *	Storage container for FishAndChips
                         */
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            Transform t = rhit.collider.transform;
                            if (selectedObject != null && !selectedObject.name.Contains ("Item")) {
                                string n_cod = "CodCooked";
                                // Put to target
                                if (selectedObject.name.Equals (n_cod)) {
                                    GameObject ing = t.GetChild (0).gameObject;
                                    rhit.collider.enabled = false;
                                    ing.SetActive (true);
                                    ing.name = n_cod;
                                    
                                    ing.GetComponent<IngredientDetails> ().ID = 86;
                                    IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                                    ing.GetComponent<IngredientDetails> ().price = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                                    SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);

                                    ing.GetComponent<SpriteRenderer> ().sprite = selectedObject.GetComponent<SpriteRenderer> ().sprite;
                                    /*
                                     *	To reset 
                                     */
                                    if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                                        selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
                                    }
                                }
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("Cod_Burnt")) {
                        // Burnt cod is also dragged as the real object, with itemPos kept for its
                        // return.
                        if (selectedObject == null) {
                            mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                            selectedObject = rhit.collider.gameObject;
                            scaleX = rhit.collider.transform.localScale.x;
                            scaleY = rhit.collider.transform.localScale.y;
                            itemPos = rhit.collider.transform.position;
                            if (rhit.collider.transform.parent.GetComponent<FryingPanDetails> ()) {
                                rhit.collider.transform.parent.GetComponent<FryingPanDetails> ().isIngredientInHand = true;
                            }
                            SoundManager.instance.PlaySFX (SoundState.SFX_PICK2);
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("DustBin")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            // The dustbin handles whatever is held.
                            HandleDustBin ();
                        }
                    } else if (rhit.collider.gameObject.name.Equals ("Main Beverage")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            if (selectedObject == null) {
                                // The drink is a clone named "Main Beverage" with product ID 548.
                                // The dispenser's glass sprite, its child 2 and its "Shadow" are
                                // hidden while the clone is carried.
                                Transform t = rhit.collider.transform;
                                mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate (t.gameObject, t.position, Quaternion.identity) as GameObject;
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "Main Beverage";
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
                                selectedObject.GetComponent<ProductDetails> ().ID = 548;
                                isItemSelected = true;
                                itemSelected = t.gameObject;
                                itemSelected.transform.position = t.position;
                                itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
                                if (t.transform.parent != null) {
                                    t.transform.parent.GetChild (2).gameObject.SetActive (false);
                                    if (t.transform.parent.Find ("Shadow") != null) {
                                        t.transform.parent.Find ("Shadow").gameObject.SetActive (false);
                                    }
                                }

                                isItemSelected = true;
                                canMatchWithCustomers = true;
                                selectedObject.transform.localScale = new Vector3 (1, 1, 1);
                                SoundManager.instance.PlaySFX (SoundState.SFX_MAIN_BEVERAGE_SELECT);
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("Crumpet_")) {
                        // Crumpets can be picked outside onboarding or at its garlic-bread-ready
                        // step. The clone is shrunk to 0.8 in x and y before its scale is saved,
                        // and it gets ID 547.
                        if ((OnBoarding.instance.currentBoardingID == InGameBoardingIDs.garlicBreadReadyMsg || !OnBoarding.instance.onBoardingPlaying)) {
                                
                            if (selectedObject == null) {
                                Transform t = rhit.collider.transform;
                                mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate (t.gameObject, t.position, Quaternion.identity) as GameObject;
                                selectedObject.transform.localScale = new Vector3 (0.8f, 0.8f, selectedObject.transform.localScale.z);
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "Crumpet";
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
                                selectedObject.GetComponent<ProductDetails> ().ID = 547;
                                isItemSelected = true;
                                itemSelected = t.gameObject;
                                itemSelected.transform.position = t.position;
                                itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
                                isItemSelected = true;
                                canMatchWithCustomers = true;
                                SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PICK_UP);
                            }
                        }
                    } else if (rhit.collider.gameObject.name.Contains ("Customer")) {
                        // Tap-to-deliver: with a deliverable marked, a tap on a customer tries the
                        // delivery. If CheckProduct does not accept it, the source is shown again
                        // and any clone is destroyed; matched is cleared either way.
                        if (isItemSelected) {
                            Transform t = rhit.collider.transform;
                            if (canMatchWithCustomers) {
                                CheckProduct (t, itemSelected.transform);
                            }
                            canMatchWithCustomers = false;
                            if (!matched) {
                                if (isItemSelected) {
                                    itemSelected.SetActive (true);
                                    itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                    itemSelected = null;
                                }
                                isItemSelected = false;
                                if (selectedObject != null) {
                                    selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                    Destroy (selectedObject);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                }
                            }
                            matched = false;
                        }
                    } else if (rhit.collider.gameObject.name.Equals ("DeepFryer")) {
                        // Tapping the fryer starts the chips; tapping the crumpet pan starts a
                        // crumpet.
                        HandCutChipsFryer.instance.StartNow ();
                    } else if (rhit.collider.gameObject.name.Equals ("Crumpetpan")) {
                        CrumpetPanmaker.instance.StartNow ();
                    } else if (rhit.collider.gameObject.name.Equals ("SpecialItem Parent")) {
                        if (!OnBoarding.instance.onBoardingPlaying) {
                            if (selectedObject == null && Global.FishAndChipsCherryTratCount != 0) {
                                // The slice taken is child childCount -
                                // FishAndChipsCherryTratCount, clamped to 0. With 6 children and 4
                                // tarts left, slice 2 is taken, and after the count drops the next
                                // tap takes slice 3.
                                int childIndex = rhit.collider.transform.childCount - Global.FishAndChipsCherryTratCount;
                                if (childIndex < 0) {
                                    childIndex = 0;
                                }
                                Transform t = rhit.collider.transform.GetChild (childIndex);
                                mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                                moved = false;
                                selectedObject = Instantiate (t.gameObject, t.position, Quaternion.identity) as GameObject;
                                scaleX = selectedObject.transform.localScale.x;
                                scaleY = selectedObject.transform.localScale.y;
                                selectedObject.name = "SpecialItem2";
                                SpecialItem2.instance.selectedPeace = t;
                                selectedObject.transform.position = Camera.main.ScreenToWorldPoint (mousePositionPressed);
                                SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
                                selectedObject.transform.localScale = new Vector3 (1, 1, selectedObject.transform.localScale.z);
                                selectedObject.GetComponent<ProductDetails> ().ID = 549;
                                isItemSelected = true;
                                itemSelected = t.gameObject;
                                itemSelected.transform.position = t.position;
                                itemSelected.GetComponent<SpriteRenderer> ().enabled = false;
                                // The shadow of the taken slice is hidden and the next slice's
                                // shadow is shown. The last slice has no next shadow to show.
                                SpecialItem2.instance.shadowObj [childIndex].gameObject.SetActive (false);
                                if (childIndex < SpecialItem2.instance.shadowObj.Length - 1) {
                                    SpecialItem2.instance.shadowObj [childIndex + 1].gameObject.SetActive (true);
                                }
                                isItemSelected = true;
                                canMatchWithCustomers = true;
                            }
                        }
                    } else {
                        if (selectedObject != null) {
                            if (selectedObject.name.Equals ("Ingredient1_Cooked" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [1].upgradeLevel) ||
                                selectedObject.name.Equals ("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [1].upgradeLevel)) {
                            } else {
                                if (isItemSelected) {
                                    isItemSelected = false;
                                    canMatchWithCustomers = false;
                                    itemSelected.SetActive (true);
                                    itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                    itemSelected = null;
                                }
                                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy (selectedObject);
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                        }
                    }
                    break;
                }
            }
        }
        
        // After the pick, drink and tart clones get the delivery sprite for their product upgrade
        // level. Plate clones carry ProductManager and keep their sprite.
        if (selectedObject != null) {
            if (selectedObject.GetComponent<ProductManager> ()) {
            } else {
                switch (selectedObject.name) {
                case "Main Beverage":
                    selectedObject.GetComponent<SpriteRenderer> ().sprite = ciderDeliverySprites [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [0].upgradeLevel];
                    break;
                case "SpecialItem2":
                    selectedObject.GetComponent<SpriteRenderer> ().sprite = cherryTratDeliverySprite [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [2].upgradeLevel];
                    break;
                }
            }
            // A lifted plate draws its root at order 18 and each active child at 19. Every listed
            // child name maps to 19, and other names keep the previous value, which also starts at
            // 19.
            if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)")) {
                selectedObject.GetComponent<SpriteRenderer> ().sortingOrder = 18;
                int iSortingOrder = 19;
                for (int i = 0; i < selectedObject.transform.childCount; i++) {
                    if (selectedObject.transform.GetChild (i).gameObject.activeSelf) {
                        switch (selectedObject.transform.GetChild(i).name) {
                            case "Kp":
                                iSortingOrder = 19;
                                break;
                            case "Cod":
                                iSortingOrder = 19;
                                break;
                            case "Hcp":
                                iSortingOrder = 19;
                                break;
                            case "Md":
                                iSortingOrder = 19;
                                break;
                            case "Mbns":
                                iSortingOrder = 19;
                                break;
                            default:
                                break;
                        }
                        selectedObject.transform.GetChild (i).GetComponent<SpriteRenderer> ().sortingOrder = iSortingOrder;
                    }
                }
				
            }
        }
		
        if (prevScaledObj != null && wrongDelivery) {
            SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
        }
        if (selectedObj != null && wrongDelivery) {
            switch (selectedObj.GetComponent<ProductDetails> ().ID) {
            case 547:
            case 549:
                SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
                break;
            case 4:
                SoundManager.instance.PlaySFX (SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                break;
            }
        }
        if (ourIngredinetBtn != null && wrongDelivery) {
            switch (ourIngredinetBtn.GetComponent<IngredientDetails> ().ID) {
            case 1:
                SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
                break;
            case 2:
            case 3:
                SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
                break;
            }
        }
        // Reset so that the next handler starts with sounds allowed.
        wrongDelivery = true;
        if (selectedObject != null) {
            // The slide-back target is the held object's position right after the pick. For a
            // cooked cod this is the press point it jumped to, not itemPos.
            destinationPos = selectedObject.transform.position;
            if (selectedObject.GetComponent<SpriteRenderer>()) {
                // This runs after the plate sorting block, so a lifted plate's root ends at order
                // 14 while its children stay at 19.
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
            }
        }
        DisablePlateParticle ();
    }

    /*
     * Function for Mouse Drag
     */
    public void OnMouseDragCustom () 
    {
        // Drags are ignored on the result screen and while customers cannot be approached.
        if (resultScreen.activeSelf || !GameManager.canGoInside)
            return;
        switch (inputType) {
        case InputType.SelectAndPut:
                
            // Moves the held object each frame the pointer is away from its press position,
            // offsetY pixels above the pointer. The two branches differ only in sorting:
            // ingredients draw at 14, while deliverables draw at 18 with plate children at 19.
            if (selectedObject != null) {
                // To check dragged object should scale or not
                if (!isItemSelected) {
                    mousePositionMoved1 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved = new Vector3 (Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                    // Unity compares Vector3 values with a small tolerance, so the item stays put
                    // until the pointer actually leaves the press spot. Once moved is true it
                    // stays true for the rest of this drag.
                    if (mousePositionMoved1 != mousePositionPressed) {
                        moved = true;
                        shouldPlaySFX = true;

                        // ScreenToWorldPoint uses z = scaleOffset as the distance in front of the
                        // camera. With offsetY at 134, a pointer at screen y 500 places the item
                        // at screen y 634.
                        Vector3 pos = Camera.main.ScreenToWorldPoint (mousePositionMoved);
                        
                        selectedObject.transform.position = new Vector3 (pos.x, pos.y, pos.z);
                        if (selectedObject.GetComponent<SpriteRenderer>()) {
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 14;
                        }
                    }
                } else {
                    mousePositionMoved1 = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
                    mousePositionMoved = new Vector3 (Input.mousePosition.x, Input.mousePosition.y + offsetY, scaleOffset);
                    if (mousePositionMoved1 != mousePositionPressed) {
                        moved = true;
                        shouldPlaySFX = true;
                        Vector3 pos = Camera.main.ScreenToWorldPoint (mousePositionMoved);
                        selectedObject.transform.position = new Vector3 (pos.x, pos.y, pos.z);
                        if (selectedObject.GetComponent<SpriteRenderer>()) {
                            selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                            for (int i = 0; i < selectedObject.transform.childCount; i++) {
                                if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)")) {
                                    int iSortingOrder = 19;
                                    for (int ints = 0; ints < selectedObject.transform.childCount; ints++) {
                                        if (selectedObject.transform.GetChild (ints).gameObject.activeSelf) {
                                            switch (selectedObject.transform.GetChild(ints).name) {
                                                case "Kp":
                                                    iSortingOrder = 19;
                                                    break;
                                                case "Cod":
                                                    iSortingOrder = 19;
                                                    break;
                                                case "Hcp":
                                                    iSortingOrder = 19;
                                                    break;
                                                case "Md":
                                                    iSortingOrder = 19;
                                                    break;
                                                case "Mbns":
                                                    iSortingOrder = 19;
                                                    break;
                                                default:
                                                    break;
                                            }
                                            selectedObject.transform.GetChild (ints).GetComponent<SpriteRenderer> ().sortingOrder = iSortingOrder;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                
                // Reset the original scale of customer
                ResetCustomerOrderScale ();
                             
                // Scale the plate or Customer
                RaycastHit hit1;
                // A ray straight ahead from the held item finds what it is over. Over the dustbin
                // the lid shows open and over anything else closed; with no hit the lid keeps its
                // last state.
                if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit1)) {
                    if (hit1.collider.name.Equals ("DustBin")) {
                        dustbin.transform.Find ("open").gameObject.SetActive (true);
                        dustbin.transform.Find ("close").gameObject.SetActive (false);
                    } else {
                        dustbin.transform.Find ("open").gameObject.SetActive (false);
                        dustbin.transform.Find ("close").gameObject.SetActive (true);
                    }
                }
                    
                RaycastHit hit;
                // Hovering a cooked cod over a slab plate: an Item with no sprite first copies the
                // plate's sprite, because GetComponentInParent checks the plate's own renderer
                // before its parents. When the Item already has a sprite, the name test below
                // decides whether to enlarge the plate or shrink the last enlarged one.
                if (selectedObject.name.Equals ("CodCooked")) {
                    if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit)) {
                        if (hit.collider.gameObject.name.Contains ("Plate") && !hit.collider.gameObject.name.Contains ("PlateChunk")) {
                            // Changing the sprite as per the codCooked sprite
                            if (hit.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite == null) {
                                hit.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = hit.collider.gameObject.transform.GetComponentInParent<SpriteRenderer> ().sprite;
                            } else {
                                if (hit.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite != null) {
                                    Sprite s = hit.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite;
                                    
                                    if (s != null) {
                                        if (!s.name.Contains ("CodCooked") || !s.name.Equals ("Ketchup") || !s.name.Contains ("Mustard") || !s.name.Contains ("MushyBeans")) {
                                            // Resets the first half of the slabs, for example
                                            // slabs 0 to 2 when there are six.
                                            for (int i = 0; i < slab.Length / 2; i++) {
                                                slab [i].localScale = new Vector3 (platesOrignalScale, platesOrignalScale, 1f);
                                            }
                                            Transform temp = hit.collider.transform.GetChild (0);
                                            if (selectedObject.name.Contains ("HandCutChips_") || selectedObject.name.Contains ("CodCooked")) {
                                                if (!temp.GetComponent<Collider> ().gameObject.GetComponent<ProductManager> ().ingredientIDs.Contains (selectedObject.GetComponent<IngredientDetails>().ID)) {
                                                    // The plate grows by 0.05 only while its Item does
                                                    // not list the held cod's ingredient ID, so a plate
                                                    // that already has cod stays at its base size.
                                                    hit.collider.gameObject.transform.localScale = new Vector3 (platesOrignalScale + 0.05f, platesOrignalScale + 0.05f, hit.collider.gameObject.transform.localScale.z);
                                                }
                                            }
                                            // Remembered so that a later frame can shrink it back.
                                            scaledPlatformPlate = hit.collider.gameObject.transform;
                                        } else {
                                            if (scaledPlatformPlate != null) {
                                                scaledPlatformPlate.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                                scaledPlatformPlate = null;
                                            }
                                        }
                                    }
                                }
                            }
                        } else {
                            // Over anything that is not a slab plate, every slab returns to the
                            // base scale.
                            for (int i = 0; i < slab.Length; i++) {
                                slab [i].localScale = new Vector3 (platesOrignalScale, platesOrignalScale, 1f);
                            }
                        }
                    }
                }
                    
                // Same hover feedback for condiments and chips, except that slabs from index 3
                // upward are reset first, which is 3 to 5 with six slabs.
                if (selectedObject.name.Contains ("Ketchup_")
                    || selectedObject.name.Contains ("Mustard_")
                    || selectedObject.name.Contains ("MushyBeans_")
                    || selectedObject.name.Contains ("HandCutChips_")) {
                    RaycastHit hit2;
                    if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit2)) {
                        if (hit2.collider.gameObject.name.Contains ("Plate") && !hit2.collider.gameObject.name.Contains ("PlateChunk")) {
                            // Changing the sprite as per the codCooked sprite
                            if (hit2.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite == null) {
                                hit2.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite = hit2.collider.gameObject.transform.GetComponentInParent<SpriteRenderer> ().sprite;
                            } else {
                                if (hit2.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite != null) {
                                    Sprite s = hit2.collider.gameObject.transform.GetChild (0).GetComponent<SpriteRenderer> ().sprite;
                                    
                                    if (s != null) {
                                        int MushyBeans_Level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel;
                                        int ketchup_Level = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
                                        if (!s.name.Contains ("CodCooked") || !s.name.Equals ("Ketchup") || !s.name.Contains ("Mustard") || !s.name.Contains ("MushyBeans")) {
                                            for (int i = 3; i < slab.Length; i++) {
                                                slab [i].localScale = new Vector3 (platesOrignalScale, platesOrignalScale, 1f);
                                            }
                                            Transform temp = hit2.collider.transform.GetChild (0);
                                            if (selectedObject.name.Contains ("Ketchup") || selectedObject.name.Contains ("Mustard") || selectedObject.name.Contains ("MushyBeans") || selectedObject.name.Contains ("HandCutChips_") || selectedObject.name.Contains ("CodCooked")) {
                                                if (!temp.GetComponent<Collider> ().gameObject.GetComponent<ProductManager> ().ingredientIDs.Contains (selectedObject.GetComponent<IngredientDetails>().ID)) {
                                                    hit2.collider.gameObject.transform.localScale = new Vector3 (platesOrignalScale + 0.05f, platesOrignalScale + 0.05f, hit2.collider.gameObject.transform.localScale.z);
                                                }
                                            }
                                            scaledPlatformPlate = hit2.collider.gameObject.transform;
                                        } else {
                                            if (scaledPlatformPlate != null) {
                                                scaledPlatformPlate.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, scaledPlatformPlate.localScale.z);
                                                scaledPlatformPlate = null;
                                            }
                                        }
                                    }
                                }
                            }
                        } else {
                            for (int i = 0; i < slab.Length; i++) {
                                slab [i].localScale = new Vector3 (platesOrignalScale, platesOrignalScale, 1f);
                            }
                        }
                    }
                }

                /*
                 *	For scaling customer
                 */
                RaycastHit hit3;
                // Over a customer, all icons and customers are reset first. CheckProductDelivery
                // then enlarges a matching order icon, and when it reports a match the customer
                // named Customer1 to Customer9 grows by 0.035 in x and y.
                if (Physics.Raycast (selectedObject.transform.position, Vector3.forward, out hit3)) {
                    if (hit3.collider.gameObject.name.Contains ("Customer")) {
                        ResetCustomerOrderScale ();
                        for (int i = 0; i < scaleCustomers.Length; i++) {
                            scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX, scaleCustomers [i].originalScaleY, 1f);
                        }
                        scaledObj = CheckProductDelivery (hit3.collider.gameObject.transform, selectedObject.transform);
                        if (scaledObj != null) {
                            if (scaledObj.isScaleCustomer) {
                                
                                if (hit3.collider.gameObject.name.Equals ("Customer1")) {
                                    scaleCustomers [0].customerobj.localScale = new Vector3 (scaleCustomers [0].originalScaleX + 0.035f, scaleCustomers [0].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [0].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer2")) {
                                    scaleCustomers [1].customerobj.localScale = new Vector3 (scaleCustomers [1].originalScaleX + 0.035f, scaleCustomers [1].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [1].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer3")) {
                                    scaleCustomers [2].customerobj.localScale = new Vector3 (scaleCustomers [2].originalScaleX + 0.035f, scaleCustomers [2].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [2].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer4")) {
                                    scaleCustomers [3].customerobj.localScale = new Vector3 (scaleCustomers [3].originalScaleX + 0.035f, scaleCustomers [3].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [3].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer5")) {
                                    scaleCustomers [4].customerobj.localScale = new Vector3 (scaleCustomers [4].originalScaleX + 0.035f, scaleCustomers [4].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [4].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer6")) {
                                    scaleCustomers [5].customerobj.localScale = new Vector3 (scaleCustomers [5].originalScaleX + 0.035f, scaleCustomers [5].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [5].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer7")) {
                                    scaleCustomers [6].customerobj.localScale = new Vector3 (scaleCustomers [6].originalScaleX + 0.035f, scaleCustomers [6].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [6].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer8")) {
                                    scaleCustomers [7].customerobj.localScale = new Vector3 (scaleCustomers [7].originalScaleX + 0.035f, scaleCustomers [7].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [7].customerobj;
                                } else if (hit3.collider.gameObject.name.Equals ("Customer9")) {
                                    scaleCustomers [8].customerobj.localScale = new Vector3 (scaleCustomers [8].originalScaleX + 0.035f, scaleCustomers [8].originalScaleY + 0.035f, 1);
                                    customerScaledObj = scaleCustomers [8].customerobj;
                                }
                            }
                        }
                    } else if (scaledObj != null) {
                        if (scaledObj.objTransform != null) {
                            scaledObj.objTransform.transform.localScale = new Vector3 (scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                            ResetCustomerOrderScale ();
                            if (customerScaledObj != null) {
                                for (int i = 0; i < scaleCustomers.Length; i++) {
                                    scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX, scaleCustomers [i].originalScaleY, 1);
                                    customerScaledObj = null;
                                }
                            }
                            scaledObj = null;
                        }
                    }
                }
            }
            break;
        }
    }
    
    
    /*
     * Function for mouse up
     */
    public void OnMouseUpCustom () 
    {
        // The dustbin lid closes and the tap flag clears on every release, before anything else.
        dustbin.transform.Find ("open").gameObject.SetActive (false);
        dustbin.transform.Find ("close").gameObject.SetActive (true);
        Global.isTapped = false;
        switch (inputType) {
        case InputType.SelectAndPut:
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            // moved tells a drop from a tap: a drop looks under the held item, while a tap looks
            // under the pointer.
            if (moved) {
                RaycastHit hit;
                // The ray starts at z = -5 and reaches 5 units forward, so only colliders between
                // z = -5 and 0 under the item's x and y count. The hit is kept in the shared hit1
                // field.
                Vector3 origin = new Vector3 (selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);

                if (Physics.Raycast (origin, Vector3.forward, out hit1, 5.0f)) {
                    {
                        if (!hit1.collider.gameObject.name.Equals ("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                            InGameState.instance.DisableRefillPopupNotPurchased ();
                        }
                        
                        // Opens the refill popup at its stored position with the gem cost for the
                        // current tart upgrade level, but only when the press also started on the
                        // refill button.
                        if (isRefillButtonPressed && hit1.collider.gameObject.name.Equals ("CherryTartRefillButton")) {
                            InGameState.instance.refillPopup.SetActive (true);
                            InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                            InGameState.instance.refillButton.SetActive (true);
                            InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCherryTrat [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [2].upgradeLevel].ToString ();
                            refillSpecialItem.SetActive (false);
                            SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
                        }
                        
                        // Dropping on a slab plate places an ingredient only if it carries
                        // IngredientDetails, the plate does not yet list that ingredient ID, and
                        // the plate accepts ingredients. Burnt cod, carried deliverables and
                        // refused ingredients are not placed; they slide back instead.
                        if (hit1.collider.gameObject.name.Contains ("Plate") && !hit1.collider.gameObject.name.Contains ("PlateChunk")) 
                        {
                            if (selectedObject != null) {
                                ProductManager pm = hit1.collider.gameObject.transform.GetChild (0).GetComponent<ProductManager> ();
                                
                                if (!isItemSelected && !selectedObject.name.Contains ("Cod_Burnt")) {
                                    if (selectedObject.GetComponent<IngredientDetails> () != null 
                                        && !pm.ingredientIDs.Contains (selectedObject.GetComponent<IngredientDetails> ().ID)
                                        && pm.canPutIngredients == true)
                                    {
                                        PutSelectedToTarget (hit1.collider.transform);
                                        // In level 1, the first ingredient placed during the
                                        // drag-cod onboarding step ends onboarding, shifts the
                                        // customer timer the same way the first-coin step does,
                                        // and enables the dustbin.
                                        if (OnBoarding.instance.currentBoardingID == InGameBoardingIDs.DragCodToPlateAndServeItToCustomer &&
                                        OnBoarding.instance.onBoardingPlaying == true &&
                                        Global.levelNumber == 1) {
                                            OnBoarding.instance.HideInGameOnBoarding (InGameBoardingIDs.DragCodToPlateAndServeItToCustomer);
                                            CustomerHandler.instance.startTime = Time.time - OnBoarding.instance.timeBeforeOnBoarding - 2f;
                                            OnBoarding.instance.disableTimer = false;
                                            OnBoarding.instance.onBoardingPlaying = false;
                                            Global.Islevel_1_FishAndOnboardingDone = true;
                                            dustbin.GetComponent<BoxCollider>().enabled = true;
                                        }
                                    }
                                    else {
                                        shouldMove = true;
                                    }
                                } else if (selectedObject != null) {
                                    shouldMove = true;
                                }
                            }
                            
                        } else if (hit1.collider.gameObject.name.Contains ("Customer")) {
                            // A drop on a customer delivers only when that customer is neither
                            // arriving nor leaving, the pick was a deliverable, and the held clone
                            // carries ProductManager or ProductDetails. CheckProduct is given the
                            // hidden source object, not the dragged clone.
                            Transform t = hit1.collider.transform;
                            MoveCustomer mc = t.GetComponent<MoveCustomer> ();
                            if (!mc.isComing && !mc.isGoing && canMatchWithCustomers) {
                                if (selectedObject.GetComponent<ProductManager> () != null || selectedObject.GetComponent<ProductDetails> () != null) {
                                    CheckProduct (t, itemSelected.transform);
                                }
                            }
                            canMatchWithCustomers = false;
                            // If the delivery was rejected, the held item goes through
                            // resetSelected, which destroys it or marks it to slide back. If it
                            // was accepted, the source is restored through EnableItem and the
                            // order icons are reset.
                            if (!matched) {
                                if (selectedObject != null) {
                                    checkWithPlate = false;
                                    resetSelected ();
                                }
                            } else {
                                EnableItem ();
                                
                                ResetCustomerOrderScale ();
                            }
                            matched = false;
                        } else if (hit1.collider.gameObject.name.Contains ("Storage")) {
                            // Dropping a cooked cod on storage fills the storage's child 0 with ID
                            // 86 and the price and XP for that ID, and turns the storage collider
                            // off. The carried cod is then cleared and hidden at itemPos. A pan
                            // source is reset; a storage source gets its collider back and its cod
                            // renamed "Cooked Ingredients" with ID -1 and price 0. Anything else
                            // slides back.
                            Transform t = hit1.collider.transform;
                            string n_cod = "CodCooked";
                            // Put to target
                            if (selectedObject != null && !selectedObject.name.Contains ("Item")) {
                                if (selectedObject.name.Equals (n_cod)) {
                                    hit1.collider.enabled = false;
                                    GameObject ing = t.GetChild (0).gameObject;
                                    ing.SetActive (true);
                                    if (selectedObject.name.Equals (n_cod)) {
                                        ing.name = n_cod;
                                        ing.GetComponent<IngredientDetails> ().ID = 86;
                                        IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                                        ing.GetComponent<IngredientDetails> ().price = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                                        
                                        ing.GetComponent<IngredientDetails> ().XP = Ingredients.IngredientXP [86];
                                        SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
                                    }
                                    ing.GetComponent<SpriteRenderer> ().sprite = selectedObject.GetComponent<SpriteRenderer> ().sprite;
                                    /* To Reset */
                                    if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                                        selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
                                    } else {
                                        if (selectedObject.transform.parent != null) {
                                            if (selectedObject.transform.parent.name.Contains ("Storage")) {
                                                selectedObject.transform.parent.GetComponent<BoxCollider> ().enabled = true;
                                                selectedObject.GetComponent<IngredientDetails> ().ID = -1;
                                                selectedObject.GetComponent<IngredientDetails> ().price = 0;
                                                selectedObject.name = "Cooked Ingredients";
                                                SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
                                            }
                                        }
                                    }
                                    
                                    selectedObject.transform.position = itemPos;
                                    
                                    selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                                    selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                    selectedObject.SetActive (false);
                                    scaleX = 0;
                                    scaleY = 0;
                                    doScale = true;
                                    selectedObject = null;
                                } else if (selectedObject.name.Equals ("Cod_Burnt")) {
                                    shouldMove = true;
                                } else {
                                    shouldMove = true;
                                }
                            } else {
                                shouldMove = true;
                            }
                        } else if (hit1.collider.gameObject.name.Contains ("DustBin")) {
                            // HandleDustBin decides by the held item's name what a discard costs
                            // and what is restored.
                            HandleDustBin ();
                        } else if (selectedObject != null) {
                            // A drop anywhere else sends the item through resetSelected.
                            checkWithPlate = false;
                            resetSelected ();
                        }
                    }
                }
            } else {
                // A tap release restores the hidden source first, then repeats the refill popup
                // checks against what is under the pointer, and finally resets any held item.
                EnableItem ();
                Ray ray2 = Camera.main.ScreenPointToRay (Input.mousePosition);
                RaycastHit hit2;
                if (Physics.Raycast (ray2, out hit2)) {
                    if (!hit2.collider.gameObject.name.Equals ("Refill_Popup") && InGameState.instance.refillPopup.activeSelf) {
                        InGameState.instance.DisableRefillPopupNotPurchased ();
                    }
                    
                    if (isRefillButtonPressed && hit2.collider.gameObject.name.Equals ("CherryTartRefillButton")) {
                        InGameState.instance.refillPopup.SetActive (true);
                        InGameState.instance.refillPopup.transform.localPosition = InGameState.instance.refillPopupPos.localPosition;
                        InGameState.instance.refillButton.SetActive (true);
                        InGameState.instance.refillButtonGemCostText.text = UpgradeManager.refillCostCherryTrat [UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [2].upgradeLevel].ToString ();
                        refillSpecialItem.SetActive (false);
                        SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
                    }
                }
                
                if (selectedObject != null) {
                    checkWithPlate = false;
                    resetSelected ();
                }
            }
            break;
        }
        // Cleared before TraverseBack can start, so its later call to OnMouseUpCustom1 sees moved
        // as false unless a new drag sets it during the slide.
        moved = false;
        matched = false;
        
        // With no tarts left, the refill prompt appears, ComputeSize runs when the prompt is first
        // shown, and the first slice shadow is hidden.
        if (Global.FishAndChipsCherryTratCount <= 0) {
            if (!refillSpecialItem.activeSelf) {
                refillSpecialItem.SetActive (true);
                InGameState.instance.ComputeSize ();
            }
            SpecialItem2.instance.shadowObj [0].SetActive (false);
        }
        
        // Every slab returns to the base scale after any release.
        for (int i = 0; i < slab.Length; i++) {
            slab [i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab [i].transform.localScale.z);
        }
        
        
        // The one-hour achievement is checked on every release.
        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.playFor1HourStraight);
        
        // Items that could not be placed slide back and are finished off by OnMouseUpCustom1.
        // Otherwise the drink steam is turned back on now.
        if (shouldMove) {
            shouldMove = false;
            StartCoroutine (TraverseBack ());
        } else {
            EnablePlateParticle ();
        }
    }

    /// <summary>
    /// Finishes a release after TraverseBack has slid the held item home. It shows the hidden
    /// source again, restores condiment and chip stacks, resets plate and icon scales, runs a drop
    /// check and plays the put-down sounds. OnMouseUpCustom clears moved before starting the slide,
    /// so this normally runs the not-moved branch, which destroys clones and returns cod to
    /// itemPos.
    /// </summary>
    public void OnMouseUpCustom1 () 
	{
        // Keeps the update method from rescaling the held object while it is being finished here.
        doScale = false;
        
        if (itemSelected != null) {
            // A slab plate is shown again together with its slab sprite.
            if (itemSelected.transform.name.Equals("Item")) {
                itemSelected.SetActive(true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
            }
            // The drink's shadow comes back with the glass-return sound.
            if (itemSelected.name.Equals("Main Beverage")) {
                if (itemSelected.transform.parent != null) {
                    if (itemSelected.transform.parent.Find("Shadow") != null) {
                        itemSelected.transform.parent.Find("Shadow").gameObject.SetActive(true);
                        SoundManager.instance.PlaySFX(SoundState.SFX_GLASS_RETURN);
                    }
                }
            }
        }
        
        if (selectedObject != null) {
            /*
             *	Play SFX When Cod is placed back around the storage container
             */
            if (selectedObject.transform.name.Contains ("CodCooked")) {
                // A cod whose parent is a storage plays the coaster sound as it goes back.
                if (selectedObject.transform.parent != null && selectedObject.transform.parent.GetComponent<StorageDetails>()) {
                    SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
                }
            }
            
            
            // Chips go back onto their tissue and their fryer sprite is shown again, chosen by the
            // first digit 0, 1 or 2 in the clone's name.
            if (selectedObject.name.Contains ("HandCutChips_")) {
                int handCutChipNo = 0;
                if (selectedObject.name.Contains ("0")) {
                    handCutChipNo = 0;
                } else if (selectedObject.name.Contains ("1")) {
                    handCutChipNo = 1;
                } else if (selectedObject.name.Contains ("2")) {
                    handCutChipNo = 2;
                }
                handCutChipsTissue [handCutChipNo].SetActive (true);
                HandCutChipsFryer.instance.handCutChips [handCutChipNo].GetComponent<SpriteRenderer> ().enabled = true;
            }
            if (selectedObject.name.Contains ("MushyBeans")) {
                mushybeansOnBowlSpoon.SetActive (true);
            }
            // The bottle's stack and shadow come back by the first digit 0 to 3 in the clone's
            // name. Instantiate adds "(Clone)", so "Ketchup_2(Clone)" restores stack 2.
            if (selectedObject.name.Contains ("Ketchup") || selectedObject.name.Contains ("Mustard")) {
                int sauceNo = 0;
                if (selectedObject.name.Contains ("0")) {
                    sauceNo = 0;
                } else if (selectedObject.name.Contains ("1")) {
                    sauceNo = 1;
                } else if (selectedObject.name.Contains ("2")) {
                    sauceNo = 2;
                } else if (selectedObject.name.Contains ("3")) {
                    sauceNo = 3;
                }
                
                if (selectedObject.name.Contains ("Ketchup")) {
                    ketchupChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
                    kechupChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
                } else {
                    mustardChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
                    mustardChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
                }
            }
            /*
             *	Reset the plate scale
             */
            for (int i = 0; i < slab.Length; i++) {
                slab [i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab [i].transform.localScale.z);
            }
            
            /*
             * To reset the scale of normal objects
             */
            if (scaledObj != null) {
                // Also puts the hovered order icon back to its saved scale.
                if (scaledObj.objTransform != null) {
                    scaledObj.objTransform.transform.localScale = new Vector3 (scaledObj.originalScale, scaledObj.originalScale, scaledObj.objTransform.transform.localScale.z);
                    scaledObj = null;
                }
            }
            
            GameObject prevScaledObj = null;
            GameObject selectedObj = null;
            GameObject ourIngredinetBtn = null;
            // Classifies the held object for the sounds at the end: a plate clone has
            // ProductManager, ingredients have IngredientDetails, and drinks, crumpets and tart
            // slices have ProductDetails.
            if (selectedObject != null) {
                if (selectedObject.GetComponent<ProductManager> ()) {
                    prevScaledObj = selectedObject;
                } else if (selectedObject.GetComponent<IngredientDetails> ()) {
                    ourIngredinetBtn = selectedObject;
                } else if (selectedObject.GetComponent<ProductDetails> ()) {
                    selectedObj = selectedObject;
                }
            }
            
            // Returns here on the result screen or while customers are out of reach. This happens
            // after the visual restore above but before the sounds and flag resets below.
            if (resultScreen.activeSelf || !GameManager.canGoInside)
                return;
            
            switch (inputType) {
            case InputType.SelectAndPut:
                Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
                
                // Drop branch, taken only if a new drag set moved during the slide.
                if (moved) {
                    RaycastHit hit;
                    Vector3 origin = new Vector3 (selectedObject.transform.position.x, selectedObject.transform.position.y, -5.0f);
                    
                    if (Physics.Raycast (origin, Vector3.forward, out hit1, 5.0f)) {
                        {
                            // A drop on the background overlay ends the call without any reset.
                            if (hit1.collider.gameObject.name.Equals("BG Overlay")) {
                                return;
                            }
                            if (hit1.collider.gameObject.name.Contains ("Plate") && !hit1.collider.gameObject.name.Contains ("PlateChunk")) {
                                if (selectedObject != null) {
                                    // Raw ingredients go to PutSelectedToTarget1. A carried
                                    // deliverable dropped on a plate is put back and its clone
                                    // destroyed.
                                    if (!isItemSelected) {
                                        PutSelectedToTarget1 (hit1.collider.transform);
                                    } else {
                                        if (isItemSelected) {
                                            itemSelected.SetActive (true);
                                            itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                            itemSelected = null;
                                        }
                                        isItemSelected = false;
                                        if (selectedObject != null) {
                                            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                            Destroy (selectedObject);
                                            scaleX = 0;
                                            scaleY = 0;
                                            doScale = true;
                                            selectedObject = null;
                                        }
                                    }
                                }
                            } else if (hit1.collider.gameObject.name.Contains ("CodCooked")) {
                                // Nothing happens when dropped onto cooked cod
                            } else if (hit1.collider.gameObject.name.Contains ("Customer")) {
                                // Same customer check as in the main release, except that a
                                // rejected item is cleaned up by resetSelected1.
                                Transform t = hit1.collider.transform;
                                MoveCustomer mc = t.GetComponent<MoveCustomer> ();
                                if (!mc.isComing && !mc.isGoing && canMatchWithCustomers) {
                                    CheckProduct (t, itemSelected.transform);
                                }
                                canMatchWithCustomers = false;
                                if (!matched) {
                                    if (isItemSelected) {
                                        itemSelected.SetActive (true);
                                        itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                    }
                                    isItemSelected = false;
                                    if (selectedObject != null) {
                                        resetSelected1 ();
                                    }
                                } else {
                                    ResetCustomerOrderScale ();
                                    for (int i = 0; i < scaleCustomers.Length; i++) {
                                        scaleCustomers [i].customerobj.localScale = new Vector3 (scaleCustomers [i].originalScaleX, scaleCustomers [i].originalScaleY, 1);
                                        customerScaledObj = null;
                                    }
                                }
                                matched = false;
                            } else if (hit1.collider.gameObject.name.Contains ("Storage")) {
                                Transform t = hit1.collider.transform;
                                string n_cod = "CodCooked";
                                // Put to target
                                
                                if (selectedObject != null && !selectedObject.name.Contains ("Item")) {											
                                    // Storage drop works as in the main release, except that a cod
                                    // whose grandparent has AutoCookerManager keeps its current
                                    // position instead of moving to itemPos.
                                    if (selectedObject.name.Equals (n_cod)) {
                                        hit1.collider.enabled = false;
                                        GameObject ing = t.GetChild (0).gameObject;
                                        ing.SetActive (true);
                                        if (selectedObject.name.Equals (n_cod)) {
                                            ing.name = n_cod;
											
                                            ing.GetComponent<IngredientDetails> ().ID = 86;
                                            IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                                            ing.GetComponent<IngredientDetails> ().price = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                                            
                                            ing.GetComponent<IngredientDetails> ().XP = Ingredients.IngredientXP [86];
                                        }
                                        ing.GetComponent<SpriteRenderer> ().sprite = selectedObject.GetComponent<SpriteRenderer> ().sprite;
                                        /*
                                         * To reset
                                         */
                                        if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                                            selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
                                        }
                                        
                                        if (!selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>()) {
                                            selectedObject.transform.position = itemPos;
                                        }
                                        
                                        selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
										selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                        selectedObject.SetActive (false);
										
										scaleX = 0;
	                                    scaleY = 0;
	                                    doScale = true;
	                                    selectedObject = null;
                                    } else if (!selectedObject.name.Contains ("CodCooked")) {
                                        // Burnt cod named "Ingredient1_Burn" plus the cod level
                                        // (for example "Ingredient1_Burn2"), or "Ingredient5_Burn"
                                        // plus two levels, returns to itemPos without being
                                        // destroyed. Any other item is destroyed and its source
                                        // shown.
                                        if (selectedObject.name.Equals ("Ingredient1_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [1].upgradeLevel) ||
                                            selectedObject.name.Equals ("Ingredient5_Burn" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [5].upgradeLevel)) {
                                            selectedObject.transform.position = itemPos;
                                            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                            scaleX = 0;
                                            scaleY = 0;
                                            doScale = true;
                                            selectedObject = null;
                                        } else {
                                            if (isItemSelected) {
											    isItemSelected = false;
											    canMatchWithCustomers = false;
                                                itemSelected.SetActive (true);
                                                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                                itemSelected = null;
                                            }
                                            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                            Destroy (selectedObject);
                                            scaleX = 0;
                                            scaleY = 0;
                                            selectedObject = null;
                                            doScale = true;
                                        }
                                    }
                                } else {
                                    // When nothing placeable was held, the source is shown again
                                    // and the clone destroyed.
                                    if (isItemSelected) {
                                        isItemSelected = false;
                                        canMatchWithCustomers = false;
                                        itemSelected.SetActive (true);
                                        itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                        itemSelected = null;
                                    }
                                    if (selectedObject != null) {
                                        selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                        Destroy (selectedObject);
                                        scaleX = 0;
                                        scaleY = 0;
                                        doScale = true;
                                        selectedObject = null;
                                    }
                                }
                            } else if (hit1.collider.gameObject.name.Contains ("DustBin")) {
                                HandleDustBin ();
                            } else {
                                isItemSelected = false;
                                if (selectedObject != null) {
                                    resetSelected1 ();
                                }
                            }
                        }
                    }
                } else {
                    // resetSelected1 destroys clones or returns cod to itemPos, and it clears
                    // selectedObject.
                    if (selectedObject != null) {
                        resetSelected1 ();
                        Destroy (selectedObject);
                        selectedObject = null;
                    }
                    
                    if (isItemSelected) {
                        isItemSelected = false;
                        canMatchWithCustomers = false;
                        
                        // A tart slice put back shows the shadow at totalCakeSlices -
                        // FishAndChipsCherryTratCount, clamped to 0, and hides the following one,
                        // undoing the toggle made at pick time. With 6 slices and 4 left, shadow 2
                        // is shown and shadow 3 hidden.
                        if (itemSelected.name.Contains ("SpecialItem2")) {
                            int childIndex = Global.totalCakeSlices - Global.FishAndChipsCherryTratCount;
                            if (childIndex < 0) {
                                childIndex = 0;
                            }
                            SpecialItem2.instance.shadowObj [childIndex].gameObject.SetActive (true);
                            if (childIndex < SpecialItem2.instance.shadowObj.Length - 1) {
                                SpecialItem2.instance.shadowObj [childIndex + 1].gameObject.SetActive (false);
                            }
                            SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
                        }
                        
                        itemSelected.GetComponent<SpriteRenderer>().enabled = true;
                        itemSelected.SetActive(true);
                        itemSelected = null;
                    }
                    
                    // Also restores a source that was still stored while isItemSelected was
                    // already false.
                    if (itemSelected != null) {
                        itemSelected.SetActive (true);
                        itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                        itemSelected = null;
                        isItemSelected = false;
                    }
                    canMatchWithCustomers = false;
                }
                break;
            }
            
            moved = false;
            matched = false;
            
            
            // Unlike the main release, ComputeSize runs every time the count is zero or less, even
            // when the prompt was already shown.
            if (Global.FishAndChipsCherryTratCount <= 0) {
                if (!refillSpecialItem.activeSelf) {
                    refillSpecialItem.SetActive (true);
                }
                InGameState.instance.ComputeSize ();
                SpecialItem2.instance.shadowObj [0].SetActive (false);
            }
            
            // The plate put-down sound needs a plate clone, no accepted delivery or discard in
            // this call, and a pick of a plate that had a sprite.
            if (prevScaledObj != null) {
                if (wrongDelivery) {
                    if (playPlatePutDownSound) {
                        SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
                    }
                }
            }
            if (selectedObj != null) {
                if (wrongDelivery) {
                    // Product sounds by ID: 547 crumpet, 549 tart, and 548 drink, which also plays
                    // the glass-return sound.
                    switch (selectedObj.GetComponent<ProductDetails> ().ID) {
                    case 547:
                        SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PUT_DOWN);
                        break;
                    case 549:
                        SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
                        break;
                    case 548:
                        SoundManager.instance.PlaySFX (SoundState.SFX_MAIN_BEVERAGE_DELIVERY);
                        SoundManager.instance.PlaySFX (SoundState.SFX_GLASS_RETURN);
                        break;
                    }
                }
            }
            if (ourIngredinetBtn != null) {
                if (wrongDelivery) {
                    if (shouldPlaySFX) {
                        // Ingredient IDs 89, 88 and 85 (mushy beans, mustard and ketchup, as
                        // labelled in ChangeItemSpriteAccordingToUpgradeLevel) play the pick sound
                        // only if the drag had moved.
                        switch (ourIngredinetBtn.GetComponent<IngredientDetails> ().ID) {
                        case 89:
                        case 88:
                        case 85:
                            SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
                            break;
                        }
                    }
                }
            }
            // Reset so that the next press starts clean.
            shouldPlaySFX = false;
            wrongDelivery = true;
            playPlatePutDownSound = false;
        }
    }
    
    /*
     * Function to enable the item
     */
    public void EnableItem () 
    {
        // Shows the hidden source again. A slab Item also gets its slab sprite back, a drink its
        // shadow, and a tart slice the shadow at totalCakeSlices - FishAndChipsCherryTratCount,
        // clamped to 0. isItemSelected is cleared even when no source is stored.
        if (itemSelected != null) {
            if (itemSelected.transform.name.Equals ("Item")) {
                itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
            }
            if (itemSelected.name.Equals ("Main Beverage")) {
                if (itemSelected.transform.parent != null) {
                    if (itemSelected.transform.parent.Find ("Shadow") != null) {
                        itemSelected.transform.parent.Find ("Shadow").gameObject.SetActive (true);
                    }
                }
            }
            if (itemSelected.name.Contains ("SpecialItem2")) {
                int childIndex = Global.totalCakeSlices - Global.FishAndChipsCherryTratCount;
                if (childIndex < 0) {
                    childIndex = 0;
                }
                SpecialItem2.instance.shadowObj [childIndex].gameObject.SetActive (true);
                SoundManager.instance.PlaySFX (SoundState.SFX_PICK1);
            }
                
            itemSelected.SetActive (true);
            itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
            itemSelected = null;
        }
        isItemSelected = false;
    }
    
    /// <summary>
    /// Repaints ingredients already on every slab plate to match current ingredient levels. Each
    /// child of the Item is keyed by its IngredientDetails ID: 85 ketchup uses ingredient upgrade
    /// 0, 86 cod uses 1, 87 chips 2, 88 mustard 3 and 89 mushy beans 4. Mustard at level 2, for
    /// example, gets mustaredDeliverySprites[2]. Every child needs IngredientDetails, and children
    /// with other IDs are left alone.
    /// </summary>
    private void ChangeItemSpriteAccordingToUpgradeLevel () 
    {
        for (int i = 0; i < slab.Length; i++) {
            // Every slab needs an "Item" child for this lookup.
            Transform itemtr = slab [i].Find ("Item");
            IngredientUpgrade iu;
            int ingredientID = 0;
            
            //Check if Item is not empty
            for (int j = 0; j < itemtr.childCount; j++) {
                switch (itemtr.GetChild (j).GetComponent<IngredientDetails> ().ID) {
                //Ketchup
                case 85:
                    ingredientID = 0;
                    iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredientID];
                    itemtr.GetChild (j).GetComponent<SpriteRenderer> ().sprite = ketchupDeliverySprite [iu.upgradeLevel];
                    break;
                    
                //CodCooked
                case 86:
                    ingredientID = 1;
                    iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredientID];
                    itemtr.GetChild (j).GetComponent<SpriteRenderer> ().sprite = codCookedSprites [iu.upgradeLevel];
                    if (itemtr.GetChild (j).childCount > 0) {
                        // A cod's own first child, if it has one, becomes its shadow.
                        itemtr.GetChild (j).GetChild (0).GetComponent<SpriteRenderer> ().sprite = CodOnPlateShadow;
                    }
                    break;
                
                //HandCutchips
                case 87:
                    ingredientID = 2;
                    iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredientID];
                    // Chip sprites live on HandCutChipsFryer rather than on this class.
                    itemtr.GetChild (j).GetComponent<SpriteRenderer> ().sprite = HandCutChipsFryer.instance.handCutChipsSprite [iu.upgradeLevel];
                    break;
                    
                //Mustard
                case 88:
                    ingredientID = 3;
                    iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredientID];
                    itemtr.GetChild (j).GetComponent<SpriteRenderer> ().sprite = mustaredDeliverySprites [iu.upgradeLevel];
                    break;
                
                //MushyBeans
                case 89:
                    ingredientID = 4;
                    iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [ingredientID];
                    itemtr.GetChild (j).GetComponent<SpriteRenderer> ().sprite = mushyBeansDeliverySprites [iu.upgradeLevel];
                    break;
                }
            }
        }
    }
    
    /*
     *	Function to unlock Items acc to levels
     */
    public void CheckForItemUnlocking (int levelNo) 
    {
        /*
         *	Set the Item As a bool value, 1 if unlocked 0 not unlocked
         */
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [1].unlockLevel) {
            
            // Check for Crumpet unlock
            if (Global.FishAndChipsCrumpetUnlock == 0) {
                // Each feature unlocks once levelNo reaches the unlock level in the current city's
                // upgrade data. Its flag goes from 0 to 1 only once and adds 2 to the unlocked
                // count only that first time, so calling again at a higher level changes nothing.
                // For example, mustard with unlock level 5 unlocks at level 5 and counts +2, while
                // level 6 adds nothing.
                Global.FishAndChipsCrumpetUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        // cherryTrat
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade [2].unlockLevel) {
            
            // Check for Cherry Trat unlock
            if (Global.FishAndChipsCherryTratUnlock == 0) {
                // Crumpets follow product upgrade 1 and cherry tarts product upgrade 2. Mustard,
                // mushy beans and chips follow ingredient upgrades 3, 4 and 2, and the warmer
                // follows appliance upgrade 6.
                Global.FishAndChipsCherryTratUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        // Mustard
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].unlockLevel) {
            
            // Check for Mustard unlock
            if (Global.FishAndChipsMustardUnlock == 0) {
                Global.FishAndChipsMustardUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        // MushyBeans
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].unlockLevel) {
            
            // Check for Mushy Beans unlock
            if (Global.FishAndChipsMushyBeansUnlock == 0) {
                Global.FishAndChipsMushyBeansUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        // HandCutChips
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [2].unlockLevel) {
            
            // Check for Hand Cut Chips unlock
            if (Global.FishAndChipsHandCutChipsUnlock == 0) {
                Global.FishAndChipsHandCutChipsUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        // Food Warmer
        if (levelNo >= UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6].unlockLevel) {
            if (Global.FishAndChipsFoodWarmerUnlock == 0) {
                Global.FishAndChipsFoodWarmerUnlock = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        
        /*
         * CherryTart tray
         */
        if (Global.FishAndChipsCherryTratUnlock != 0 && Global.FishAndChipsCherryTratCount > 0) {
            // The tart tray collider works only while tarts are unlocked and at least one is left.
            cherryTratTray.enabled = true;
        } else {
            cherryTratTray.enabled = false;
        }
        
        /*
         *	Food Warmer for FishAndChips
         */
        if (Global.FishAndChipsFoodWarmerUnlock != 0) {
            // An unlocked warmer shows storages 0 to capacity - 1 and the single warmer sprite for
            // that capacity. A capacity of 2, for example, shows storages 0 and 1 and sprite 1.
            ApplianceUpgrade applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [6];
            int upgradeLevel = applianceLevels.upgradeLevel;
            int capacity = applianceLevels.capacity [upgradeLevel];
            for (int i = 0; i < capacity; i++) {
                storage [i].gameObject.SetActive (true);
            }
            foodWarmerSprites [capacity - 1].SetActive (true);
        }
        
        /*
         *	Hand Cut Chips
         */
        if (Global.FishAndChipsHandCutChipsUnlock != 0) {
            // The fryer and crumpet pan are always active. When locked, only their sprite and
            // collider are turned off, so raycasts cannot hit them and they are not seen.
            deepFryer.SetActive (true);
            deepFryer.GetComponent<SpriteRenderer> ().enabled = true;
            deepFryer.GetComponent<BoxCollider> ().enabled = true;
        } else {
            deepFryer.SetActive (true);
            deepFryer.GetComponent<SpriteRenderer> ().enabled = false;
            deepFryer.GetComponent<BoxCollider> ().enabled = false;
        }
        
        /*
         *	Crumpet
         */
        if (Global.FishAndChipsCrumpetUnlock != 0) {
            crumpetPan.SetActive (true);
            crumpetPan.GetComponent<SpriteRenderer> ().enabled = true;
            crumpetPan.transform.Find ("Crumpetpan").gameObject.GetComponent<BoxCollider> ().enabled = true;
        } else {
            crumpetPan.SetActive (true);
            crumpetPan.GetComponent<SpriteRenderer> ().enabled = false;
            crumpetPan.transform.Find ("Crumpetpan").gameObject.GetComponent<BoxCollider> ().enabled = false;
        }

    }
    
    /*
     * Function to start preparing Mainbeverage
     * Cider for this gameplay
     */
    public void StartPreparingMainBeverage () 
    {
        // Starts every dispenser whose parent is active, showing its drop first. Dispensers with
        // an inactive parent are skipped.
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
            if (BeverageManager.instance.colaDispencer [i].transform.parent.gameObject.activeSelf) {
                BeverageManager.instance.colaDrop [i].gameObject.SetActive (true);
                BeverageManager.instance.StartNow (i);
            }
        }
    }
    
    /*
     *	Select Item From Slab Functionality
     */
    void SelectItemFromSlab (Transform itemSelected) 
    {
        // To handle select over select
        if (selectedObject == null) {
            // Lifts a plate's Item by cloning it, only when nothing is already held. The parameter
            // hides the field of the same name, so this.itemSelected is the field that keeps the
            // source.
            mousePositionPressed = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, scaleOffset);
            moved = false;
            selectedObject = Instantiate (itemSelected.gameObject) as GameObject;
            SpriteRenderer sp = selectedObject.GetComponent<SpriteRenderer> ();
            scaleX = selectedObject.transform.localScale.x;
            scaleY = selectedObject.transform.localScale.y;
            selectedObject.transform.position = itemSelected.position;
            // The saved scale is the source plate's, which overwrites the clone's values read just
            // above.
            scaleX = itemSelected.localScale.x;
            scaleY = itemSelected.localScale.y;
            this.itemSelected = itemSelected.gameObject;
            this.itemSelected.transform.position = itemSelected.position;
            // The whole source is hidden, so its ingredient children vanish with it while the
            // clone is carried.
            this.itemSelected.SetActive (false);
            isItemSelected = true;
            canMatchWithCustomers = true;
            // Empty plates are lifted without a sound and without setting playPlatePutDownSound.
            if (selectedObject.GetComponent<SpriteRenderer> ().sprite != null) {
                playPlatePutDownSound = true;
                SoundManager.instance.PlaySFX (SoundState.SFX_PLATE_PICK_UP);
            }

            if (selectedObject.GetComponent<SpriteRenderer>().sprite != null) {
                selectedObject.GetComponent<SpriteRenderer>().sortingOrder = 18;
                for (int i = 0; i < selectedObject.transform.childCount; i++) {
                    if (selectedObject.transform.name.Equals("Item") || selectedObject.transform.name.Equals("Item(Clone)")) {
                        // Children start at order 16, and each listed name switches to 19. A name
                        // not in the list keeps the value from the child before it, so an unknown
                        // first child gets 16 but an unknown child after "Cod" gets 19.
                        int iSortingOrder = 16;
                        for (int ints = 0; ints < selectedObject.transform.childCount; ints++) {
                            if (selectedObject.transform.GetChild (ints).gameObject.activeSelf) {
                                switch (selectedObject.transform.GetChild(ints).name) {
                                    case "Kp":
                                        iSortingOrder = 19;
                                        break;
                                    case "Cod":
                                        iSortingOrder = 19;
                                        break;
                                    case "Hcp":
                                        iSortingOrder = 19;
                                        break;
                                    case "Md":
                                        iSortingOrder = 19;
                                        break;
                                    case "Mbns":
                                        iSortingOrder = 19;
                                        break;
                                    default:
                                        break;
                                }
                                selectedObject.transform.GetChild (ints).GetComponent<SpriteRenderer> ().sortingOrder = iSortingOrder;
                            }
                        }
                    }
                }
            }
        }
    }
    
    
    
    /*
     * Function to Reset the progress
     */
    public void ResetProgress () 
    {
        // Reset slab items
        for (int i = 0; i < slab.Length; i++) {
            // Clears every plate record: no sprite, product ID -1, price and XP 0, no sprite name,
            // no ingredient IDs, and the slab tint back to white.
            slab [i].GetChild (0).GetComponent<SpriteRenderer> ().sprite = null;
            ProductManager pm = slab [i].GetChild (0).GetComponent<ProductManager> ();
            pm.productID = -1;
            pm.productPrice = 0;
            pm.XP = 0;
            pm.spriteName = string.Empty;
            pm.ingredientIDs.Clear ();
            pm.ingredientContains = null;
            slab [i].transform.GetComponent<SpriteRenderer> ().color = new Color (1, 1, 1, 1);
        }
        
        // Hides raw battered cod in slots 0 up to the batter level.
        for (int i = 0; i < UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel + 1; i++) {
            if (beerBatterCodRaw [i].activeSelf) {
                beerBatterCodRaw [i].SetActive (false);
            }
        }

        
        // Reset the selected objects
        isItemSelected = false;
        // The held object is set to its saved scale and destroyed, whatever kind it is.
        itemSelected = null;
        if (selectedObject != null) {
            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy (selectedObject);
        }
        scaleX = 0;
        scaleY = 0;
        doScale = true;
        selectedObject = null;

        selectedSlab = -1;
        
        // Reset the Customers
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++) {
            // All customers are hidden.
            CustomerHandler.instance.Customers [i].gameObject.SetActive (false);
        }
        
        // Reset Plates
        for (int i = 0; i < slab.Length; i++) {
            // Plate Items are deactivated.
            slab [i].GetChild (0).gameObject.SetActive (false);
        }
        
        // Reset frying pan
        for (int i = 0; i < fryingPan.Length; i++) {
            // Pans lose their cod and are marked locked. StartGameplay marks the ones within
            // capacity unlocked again.
            fryingPan [i].GetChild (0).gameObject.SetActive (false);
            fryingPan [i].GetComponent<FryingPanDetails> ().isUnlocked = false;
        }
        
        // Reset particles
        DisableAllParticles();
        
        // Crumpets are cleared only when the crumpet appliance is unlocked, up to the capacity of
        // appliance 7 at its level.
        int temp = 0;
        ApplianceUpgrade applianceLevels;
        if (Global.FishAndChipsCrumpetUnlock == 1) {
            applianceLevels = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade [7];
            temp = applianceLevels.upgradeLevel;
            int tempCapacity = applianceLevels.capacity [temp];
            for (int i = 0; i < tempCapacity; i++) {
                CrumpetPanmaker.instance.crumpet [i].SetActive (false);
            }
        }

        // Assumes handCutChipsTissue has at least as many entries as the fryer's chips.
        for (int i = 0; i < HandCutChipsFryer.instance.handCutChips.Length; i++) {
            HandCutChipsFryer.instance.handCutChips [i].SetActive (false);
            handCutChipsTissue [i].SetActive (false);
        }
        
        // Reset colaDispencer
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
            // Dispensers, drops and shadows are all hidden.
            BeverageManager.instance.colaDispencer [i].transform.gameObject.SetActive (false);
            BeverageManager.instance.colaDrop [i].gameObject.SetActive (false);
            BeverageManager.instance.shadow [i].gameObject.SetActive (false);
        }
        
        // Both customer detail lists are emptied.
        CustomerHandler.instance.customerDetails.Clear ();
        CustomerHandler.instance.customerDetailsForTotal.Clear ();
    }

    /*
     * Function To Put Item into Target
     */
    void PutSelectedToTarget (Transform t) 
    {
        // Puts a held ingredient on plate t. The plate's ProductManager records the ingredient ID
        // first, and then the held object is cleaned up by kind. Chips are used up, mushy beans
        // bring back the spoon, and ketchup and mustard stacks reappear. Cooked cod is cleared and
        // returned to itemPos rather than destroyed, because it is the scene object from the pan
        // or storage.
        if (selectedObject.GetComponent<IngredientDetails> ()) {
            t.GetChild (0).GetComponent<ProductManager> ().SetPlateItemsForFishAndChips (selectedObject.GetComponent<IngredientDetails> ().ID);
            int ingrediantID = selectedObject.GetComponent<IngredientDetails> ().ID;
        }
        
        string n_cod = "CodCooked";
        
        /*
         * Ingredients
         */
        if(selectedObject.name.Contains("HandCutChips_")) {
            // Which chips are used up is chosen by the first digit 0, 1 or 2 in the clone's name.
            int handCutChipNo = 0;
            if (selectedObject.name.Contains ("0")) {
                handCutChipNo = 0;
            } else if (selectedObject.name.Contains ("1")) {
                handCutChipNo = 1;
            } else if (selectedObject.name.Contains ("2")) {
                handCutChipNo = 2;
            }
            handCutChipsTissue [handCutChipNo].SetActive (false);
            HandCutChipsFryer.instance.handCutChips [handCutChipNo].SetActive (false);
            DestroySelected();
        } else if (selectedObject.name.Contains ("MushyBeans_")) {
            mushybeansOnBowlSpoon.SetActive (true);
            DestroySelected ();
        } else if (selectedObject.name.Contains ("Ketchup_")) {
            // The stack index is the first digit 0 to 3 in the name, so "Ketchup_3(Clone)" gives
            // 3.
            int sauceNo = 0;
            if (selectedObject.name.Contains ("0")) {
                sauceNo = 0;
            } else if (selectedObject.name.Contains ("1")) {
                sauceNo = 1;
            } else if (selectedObject.name.Contains ("2")) {
                sauceNo = 2;
            } else if (selectedObject.name.Contains ("3")) {
                sauceNo = 3;
            }
            ketchupChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
            kechupChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
            DestroySelected ();
        } else if (selectedObject.name.Contains ("Mustard_")) {
            int sauceNo = 0;
            if (selectedObject.name.Contains ("0")) {
                sauceNo = 0;
            } else if (selectedObject.name.Contains ("1")) {
                sauceNo = 1;
            } else if (selectedObject.name.Contains ("2")) {
                sauceNo = 2;
            } else if (selectedObject.name.Contains ("3")) {
                sauceNo = 3;
            }
            mustardChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
            mustardChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
            DestroySelected ();
        } else if (selectedObject.name.Equals (n_cod)) {
            // A cod from a pan tells the pan it was placed correctly. A cod from anywhere else has
            // its parent treated as storage, which gets its BoxCollider back while the cod is
            // blanked with ID -1 and price 0.
            int id = t.GetComponent<PlateDetails> ().ID;
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                if (selectedObject.name.Equals (n_cod)) {
                    Transform temp = t.Find ("Item");
                    selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
                    selectedObject.transform.position = itemPos;
                    selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                    selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                    /* Play SFX */
                    SoundManager.instance.PlaySFX (SoundState.SFX_POUR_SAUCE);
                    StartCoroutine (StopParticle (id));
                }
            } else if (selectedObject.name.Equals (n_cod)) {
                Transform temp = t.Find ("Item");
                selectedObject.transform.parent.GetComponent<BoxCollider> ().enabled = true;
                selectedObject.GetComponent<IngredientDetails> ().ID = -1;
                selectedObject.GetComponent<IngredientDetails> ().price = 0;
                selectedObject.name = "Cooked Ingredients";
                selectedObject.SetActive (false);
                selectedObject.transform.position = itemPos;
                selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                /* Play SFX */
                SoundManager.instance.PlaySFX (SoundState.SFX_POUR_SAUCE);
                StartCoroutine (StopParticle (id));
            }
        }
        
        // The plate's matched flag, the shared ProductManager.added flag and checkWithPlate are
        // cleared after every put.
        t.GetChild (0).GetComponent<ProductManager> ().matched = false;
        ProductManager.added = false;
        checkWithPlate = false;
    }

    /*
     * Function To Put Item into Target for versa
     */
    void PutSelectedToTarget1 (Transform t) 
    {
        // Drop-to-plate used by OnMouseUpCustom1. The ingredient ID is recorded first, and then
        // the source of a carried deliverable is shown again. What happens next depends on the
        // plate's ProductManager.matched flag.
        if (selectedObject.GetComponent<IngredientDetails> ()) {
            t.GetChild (0).GetComponent<ProductManager> ().SetPlateItemsForFishAndChips (selectedObject.GetComponent<IngredientDetails> ().ID);
        }
        
        // Bring back the dragged item
        if (itemSelected != null) {
            if (itemSelected.transform.name.Equals ("Item")) {
                itemSelected.SetActive (true);
                itemSelected.transform.parent.GetComponent<SpriteRenderer> ().enabled = true;
            }
            itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
            itemSelected = null;
            canMatchWithCustomers = false;
            moved = false;
            isItemSelected = false;
        }
        
        // If the plate reports matched, a cooked cod is accepted only when the Item does not yet
        // list ID 86; otherwise a pan cod is reset as placed wrongly. Other items except burnt cod
        // are destroyed. If the plate does not report matched, burnt cod goes back to itemPos and
        // everything else goes through resetSelected1.
        if (t.GetChild (0).GetComponent<ProductManager> ().matched) {
            string n_cod = "CodCooked";
            if (selectedObject.name.Equals (n_cod)) {
                int id = t.GetComponent<PlateDetails> ().ID;
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                    if (selectedObject.name.Equals (n_cod)) {
                        Transform temp = t.Find ("Item");
                        if (!temp.GetComponent<ProductManager> ().ingredientIDs.Contains (86)) {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInRightPlace ();
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        } else {
                            selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInWrongPlace ();
                            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                            scaleX = 0;
                            scaleY = 0;
                            doScale = true;
                            selectedObject = null;
                        }
                    }
                } else {
                    if (selectedObject.name.Equals (n_cod)) {
                        Transform temp = t.Find ("Item");
                        if (!temp.GetComponent<ProductManager> ().ingredientIDs.Contains (86)) {
                            // A cod whose grandparent has AutoCookerManager tells the auto cooker
                            // that slot 1 was used correctly. Otherwise its parent is treated as
                            // storage and the cod is blanked and hidden.
                            if (selectedObject.transform.parent.parent.GetComponent<AutoCookerManager>()) {
                                AutoCookerManager.instance.ResetAfterPuttingOnRightPlace(1);
                            } else {
                                selectedObject.transform.parent.GetComponent<BoxCollider> ().enabled = true;
                                selectedObject.GetComponent<IngredientDetails> ().ID = -1;
                                selectedObject.GetComponent<IngredientDetails> ().price = 0;
                                selectedObject.name = "Cooked Ingredients";
                                selectedObject.SetActive (false);
                                selectedObject.transform.position = itemPos;
                                selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                            }
                        } else {
                            // The reference is cleared below either way, so here the cod keeps the
                            // position it was dropped at, and shouldMove waits for the next
                            // release to act on it.
                            shouldMove = true;
                        }
                    }
                    selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                    scaleX = 0;
                    scaleY = 0;
                    doScale = true;
                    selectedObject = null;
                }
            } else if (!selectedObject.name.Equals ("Cod_Burnt")) {
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
            t.GetChild (0).GetComponent<ProductManager> ().matched = false;
        } else if (selectedObject.name.Equals ("Cod_Burnt")) {
            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
            selectedObject.transform.position = itemPos;
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
        } else {
            resetSelected1 ();
        }
    }
    
    /*
     * Function to do all resetting code...
     */
    void resetSelected () 
    {
        // Handles a release that placed nothing. Cod of either kind always slides back. Other
        // items are destroyed only when ProductManager.added and checkWithPlate are both true,
        // otherwise they slide back too, and the slab scales are reset.
        if (selectedObject.name.Equals ("CodCooked") || selectedObject.name.Equals ("Cod_Burnt")) {
            if (selectedObject.transform.parent != null) {
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                    shouldMove = true;
                }
            }
            shouldMove = true;
        } else {
            if (ProductManager.added && checkWithPlate) {
                ProductManager.added = false;
                checkWithPlate = false;
                DestroySelected ();
            } else {
                shouldMove = true;
            }
            for (int i = 0; i < slab.Length; i++) {
                slab [i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab [i].transform.localScale.z);
            }
        }
    }
    
    /// <summary>
    /// Final cleanup after a slide back. Cod of either kind is a scene object, so it returns to
    /// itemPos with its scale restored, and a pan source is told the drop was wrong. Every other
    /// held object is a clone and is destroyed. Needs a non-null selectedObject.
    /// </summary>
    void resetSelected1 () 
    {
        if (selectedObject.name.Equals ("CodCooked") || selectedObject.name.Equals ("Cod_Burnt")) {
            // Assumes the cod still has a parent.
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                selectedObject.transform.parent.GetComponent<FryingPanDetails> ().ResetAfterPuttingInWrongPlace ();
                SoundManager.instance.PlaySFX (SoundState.SFX_MEX_COSTER);
            }
            selectedObject.transform.position = itemPos;
            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
            scaleX = 0;
            scaleY = 0;
            selectedObject = null;
            doScale = true;
        } else {
            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy (selectedObject);
            scaleX = 0;
            scaleY = 0;
            selectedObject = null;
            doScale = true;
            for (int i = 0; i < slab.Length; i++) {
                slab [i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab [i].transform.localScale.z);
            }
        }
    }

    /*
     * Function to Destroy the selected Gameobject	
     */
    public void DestroySelected () 
    {
        // Does nothing when nothing is held. Otherwise it restores the scale, destroys the held
        // object, clears the selection and resets the slab scales.
        if (selectedObject != null) {
            selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
            Destroy (selectedObject);
            scaleX = 0;
            scaleY = 0;
            doScale = true;
            selectedObject = null;
            for (int i = 0; i < slab.Length; i++) {
                slab [i].transform.localScale = new Vector3 (platesOrignalScale, platesOrignalScale, slab [i].transform.localScale.z);
            }
        }
    }
    
    /// <summary>
    /// Hover test for one customer. It scans that customer's active order icons from the last child
    /// down to CustomerHandler.customerDefaultChildCount and enlarges the ones the held item would
    /// satisfy. It always returns a new object whose objTransform stays null when nothing matched.
    /// When several icons match, the last one scanned, at the lowest index, is returned.
    /// </summary>
    ScaledDeliveryItems CheckProductDelivery (Transform customer, Transform item) 
    {
        ScaledDeliveryItems scaledObject = new ScaledDeliveryItems ();
        
        // Children below customerDefaultChildCount are the customer's own parts, and the ones at
        // or above it are order icons.
        if (customer.childCount > CustomerHandler.customerDefaultChildCount) {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--) {
                if (customer.GetChild (i).gameObject.activeSelf) {
                    int itemID = customer.GetChild (i).GetComponent<ProductDetails> ().ID;
                    
                    // Plate products
                    if (item.GetComponent<ProductManager> ()) {
                        // scaledObject is never null here, and originalScale is set for plate
                        // products even when no icon matches.
                        if (scaledObject != null) {
                            scaledObject.originalScale = deliveryItemOrignalScale [0];
                        }
                        if (item.GetComponent<ProductManager> ().productID == itemID) {
                            // The drag handler resets icons just before calling this, so an icon
                            // usually starts at its original size and one step is applied. An
                            // original of 0.5 becomes 0.535, which is the cap.
                            float x = Mathf.Clamp (customer.GetChild (i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale [0], deliveryItemOrignalScale [0] * scaleOnDrag);
                            float y = Mathf.Clamp (customer.GetChild (i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale [0], deliveryItemOrignalScale [0] * scaleOnDrag);
                            customer.GetChild (i).transform.localScale = new Vector3 (x, y, customer.GetChild (i).transform.localScale.z);
                            scaledObject.objTransform = customer.GetChild (i).transform;
                            scaledObject.originalScale = deliveryItemOrignalScale [0];
                            scaledObject.isScaleCustomer = true;
                        }
                    } else if (item.GetComponent<ProductDetails> ()) {
                        // Drinks, crumpets and tarts match by ID on both sides, and an icon of any
                        // other ID is ignored.
                        switch (itemID) {
                        // MainBeverage
                        case 548:
                            if (item.GetComponent<ProductDetails> ().ID == 548) {
                                if (scaledObject != null) {
                                    scaledObject.originalScale = deliveryItemOrignalScale [1];
                                }
                                // An original of 0.6 becomes 0.642, under the cap of 0.6 + 0.15 =
                                // 0.75.
                                float x = Mathf.Clamp (customer.GetChild (i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale [1], deliveryItemOrignalScale [1] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp (customer.GetChild (i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale [1], deliveryItemOrignalScale [1] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild (i).transform.localScale = new Vector3 (x, y, customer.GetChild (i).transform.localScale.z);
                                scaledObject.objTransform = customer.GetChild (i).transform;
                                scaledObject.originalScale = deliveryItemOrignalScale [1];
                                scaledObject.isScaleCustomer = true;
                            }
                            break;
                        
                        // Crumpet
                        case 547:
                            if (item.GetComponent<ProductDetails> ().ID == 547) {
                                if (scaledObject != null) {
                                    scaledObject.originalScale = deliveryItemOrignalScale [2];
                                }
                                float x = Mathf.Clamp (customer.GetChild (i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale [2], deliveryItemOrignalScale [2] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp (customer.GetChild (i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale [2], deliveryItemOrignalScale [2] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild (i).transform.localScale = new Vector3 (x, y, customer.GetChild (i).transform.localScale.z);
                                scaledObject.objTransform = customer.GetChild (i).transform;
                                scaledObject.originalScale = deliveryItemOrignalScale [2];
                                scaledObject.isScaleCustomer = true;
                            }
                            break;
                        
                        // CherryTart
                        case 549:
                            // Set for every 549 icon reached, before the held item's ID is
                            // compared.
                            maxScaledSizeOfDeliveryItem = 0.12f;
                            
                            if (item.GetComponent<ProductDetails> ().ID == 549) {
                                if (scaledObject != null) {
                                    scaledObject.originalScale = deliveryItemOrignalScale [3];
                                }
                                float x = Mathf.Clamp (customer.GetChild (i).transform.localScale.x * scaleOnDrag, deliveryItemOrignalScale [3], deliveryItemOrignalScale [3] + maxScaledSizeOfDeliveryItem);
                                float y = Mathf.Clamp (customer.GetChild (i).transform.localScale.y * scaleOnDrag, deliveryItemOrignalScale [3], deliveryItemOrignalScale [3] + maxScaledSizeOfDeliveryItem);
                                customer.GetChild (i).transform.localScale = new Vector3 (x, y, customer.GetChild (i).transform.localScale.z);
                                scaledObject.objTransform = customer.GetChild (i).transform;
                                scaledObject.originalScale = deliveryItemOrignalScale [3];
                                scaledObject.isScaleCustomer = true;
                            }
                            break;
                        
                        default:
                            break;
                        }
                    }
                }
            }
        }
        return scaledObject;
    }
    
    /// <summary>
    /// Settles the delivery of item, the source object the caller passes, to customer. Each order
    /// icon from the last child down to customerDefaultChildCount is compared: a plate matches by
    /// productID, and a drink, crumpet or tart by ProductDetails ID. An accepted item adds bill and
    /// XP, removes one ordered entry, and extends or ends the wait. When the order is complete it
    /// counts the customer as served, decides the tip, and either starts the special item or sends
    /// the customer away. The loop does not stop at a match.
    /// </summary>
    void CheckProduct (Transform customer, Transform item) 
    { 
        if (customer.childCount > CustomerHandler.customerDefaultChildCount) {
            for (int i = customer.childCount - 1; i > CustomerHandler.customerDefaultChildCount - 1; i--) {
                // Every child at or above the default count needs ProductDetails, including
                // inactive ones.
                int itemID = customer.GetChild (i).GetComponent<ProductDetails> ().ID;
                int billAmount = 0;
                int coins = 0;
                int tip = 0;
					
                if (item.GetComponent<ProductManager> ()) {
                    if (item.GetComponent<ProductManager> ().productID == itemID) {
                        bool isOrderCompleted = false;
                        // The daily quest counts the delivery as completed when the waiting bar is
                        // still above half its height.
                        if (customer.GetComponent<MoveCustomer> ().waitingBar.transform.localScale.y > 0.5f) {
                            isOrderCompleted = true;
                        }
                            
                        DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(item.GetComponent<ProductManager>(), e_Quest_Type.Serve, isOrderCompleted);
                        switch (itemID) {
                        // CrumpetToast
                        case 531:
                        // EssexPlate
                        case 532:
                        // CrispyBreadRoll
                        case 533:
                        // ManchesterPlate
                        case 534:
                        // FishAndCips
                        case 535:
                        // KentPlate
                        case 536:
                        // Cornwall
                        case 537:
                        // SeafoodItem1
                        case 538:
                        // WelschPlate
                        case 539:
                        // SeafoodItem2
                        case 540:
                        // TartarBeansPlate
                        case 541:
                        // SeafoodItem3
                        case 542:
                        // GarlicBreadSlices
                        case 543:
                        // ClassicPasty
                        case 544:
                        // ChunkyChips
                        case 545:
                        // GarlicBreadSlice
                        case 546:
                            // Plate products 531 to 546 count as cod served, reset the plate, and
                            // feed the three-in-five-seconds check. The first serve of a window
                            // schedules that check 5 seconds later.
                            Global.NoOfCodServed++;
                            // Reset the plate
                            item.parent.GetComponent<PlateDetails> ().ResetPlate ();
                            if (currentServeCodIn5Seconds == 0) {
                                Invoke ("CheckServe3CodIn5Seconds", 5f);
                            }
                            currentServeCodIn5Seconds++;
                            break;
                        }
						
						// customerindex, from the CustomerID component, indexes both detail lists.
						// customerDetails holds what is still open, while customerDetailsForTotal
						// holds the whole order.
						int customerindex = customer.GetComponent<CustomerID>().ID;
						
						billAmount = item.GetComponent<ProductManager> ().productPrice;
						// The local named coins holds the item's XP and goes into the XP totals.
						coins = item.GetComponent<ProductManager> ().XP;
						
						CustomerHandler.instance.customerDetails [customerindex].BillAmount += billAmount;
						CustomerHandler.instance.customerDetails [customerindex].XP += coins;
						
						CustomerHandler.instance.customerDetailsForTotal [customerindex].BillAmount += billAmount;
						CustomerHandler.instance.customerDetailsForTotal [customerindex].XP += coins;
						
						SoundManager.instance.PlaySFX (SoundState.SFX_FOOD_DELIVERY);
						
						// Removes the first matching entry from ItemID and counts one item fewer.
						// While items remain, the wait grows by increaseWaitingTime[remaining],
						// capped at the total, and the customer's bar gets increaseBy = those
						// seconds × decreamentAmount. With 3 ordered, one serve leaves 2 and adds
						// 15 s, and the next leaves 1 and adds 10 s. The table has three entries,
						// so it covers at most two items left.
						int numberOfItemsOrdered = CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered;
						if(numberOfItemsOrdered > 0){
							for(int k = 0; k < numberOfItemsOrdered; k++){
								if(CustomerHandler.instance.customerDetails[customerindex].ItemID[k] == itemID){
									CustomerHandler.instance.customerDetails[customerindex].ItemID.RemoveAt(k);
									break;
								}
							}
							numberOfItemsOrdered--;
							/*
							* Reset waiting time if there are items to be ordered
							*/
							if(numberOfItemsOrdered != 0){
								CustomerHandler.instance.customerDetails[customerindex].WaitingTime += increaseWaitingTime[numberOfItemsOrdered];
								customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[numberOfItemsOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
								if(CustomerHandler.instance.customerDetails[customerindex].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime){
									CustomerHandler.instance.customerDetails[customerindex].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime;
								}
							}
							CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered = numberOfItemsOrdered;
						}
						// The order is complete once no items remain.
						if(numberOfItemsOrdered == 0){
							Global.totalNoOfCustomersServed += 1;
                            Global.NoOfCustomersServedInTexMex++;

    #region CumtomQuest

                            // Quest counters move only when the player is eligible, online, has at
                            // least 6 levels completed for quests, and has finished the quest
                            // onboarding.
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
								CustomQuestManager.totalCustServed += 1;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    CustomQuestManager.totalCustServedInLoc += 1;

                                if (CustomerHandler.instance.customerDetailsForTotal[customerindex].NumberOfItemOrdered >= 2) {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                        CustomQuestManager.served2orMoreOrderInLoc += 1;
                                    CustomQuestManager.served2orMoreOrder += 1;
                                }
							}

	#endregion
                            
                            GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serveACustomers);
                            GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve700Customers);
                            GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve1500Customers);

							// The tip is 4 coins when more than half of the total waiting time is
							// left. With a 60 s total and 35 s left, 30 < 35 gives a tip; with
							// exactly 30 s left there is none.
							if(CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerindex].WaitingTime){
								tip = 4;//Specific tip value
								Global.noOfCustomersGaveTipInALevel ++;
							}
							CustomerHandler.instance.customerDetails[customerindex].IsServed = true;
							CustomerHandler.instance.customerDetailsForTotal[customerindex].IsServed = true;
							CustomerHandler.instance.customerDetails[customerindex].TipAmount = tip;
							CustomerHandler.instance.customerDetailsForTotal[customerindex].TipAmount = tip;
							Global.tipEarnedInCurrentLevel += tip;
							Global.noOfCustomersServedInCurrentLevel ++;
							
							
	#region CustomQuest
		
							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) {
                                if (CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime - CustomerHandler.instance.customerDetails[customerindex].WaitingTime <= 3f) {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                        CustomQuestManager.servedWithin3SecInLoc += 1;
                                    CustomQuestManager.servedWithin3Sec += 1;
                                }
							}		
							

	#endregion
							
                            Global.totalTipsEarned += tip;
                            if (tip > 0) {
	#region CustomQuest
		
							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
								CustomQuestManager.noOfCustGaveTips += 1;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID) {
                                    CustomQuestManager.noOfCustGaveTipsInLoc += 1;
                                }
							}
							
	#endregion									
								Global.noOfCustomerWhoPayedTipInALevel ++;
                            }

							Global.totalTipRecievedInALevel += tip;
							Global.totalNoOfCoinsEarnedFromServingPasta += billAmount;
								
							GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn1000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn3000CoinsInTips);
                            GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.Earn20000Coins);
													
							DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
							DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip, e_Quest_Activity_Type.CoinsCollect, false);

							MoveCustomer mc = customer.GetComponent<MoveCustomer>();
								
							// Half the time, by RandomBoolean, the customer speaks: voice 4 in the
							// Normal or NoExpression animator state, and voice 5 otherwise.
							if (GameManager.instance.RandomBoolean() == true) {
								if (mc.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName("NoExpression")) {
									SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
								} else {
									SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
								}
							}

							if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6) {
								if (mc.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo (0).IsName ("Furious")) {
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                        CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
                                    CustomQuestManager.totalNoOfAngryCustServed += 1;
								}       
							}

							// A successful delivery mutes the end-of-release sounds.
							wrongDelivery = false;
								
							// A customer with a special-item list stays: the cherry tart order is
							// started when entry 0 has not been ordered yet and is not both timed
							// out and served. A customer without a list leaves: it is marked
							// going, its sorting layers are restored to the default, and it walks
							// to one of two exits picked by Random.Range(0, 2), which returns 0 or
							// 1.
							if (mc.customerOrderedSpecialItem != null) {
								SpecialItemDetail temp = mc.customerOrderedSpecialItem [0];
								if (!temp.IsTimeOver || !temp.IsServed) {
									if (!temp.IsOrdered) {
										int ID = temp.ItemId;
										switch (ID) {
                                            case 549:
                                                mc.InstantiateCherryTart ();
                                                break;
										}
									}
								}
								if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
                                    Global.noOfCustomerServedWearingGlasses += 1;
								}
							} else {
								int randomPos = UnityEngine.Random.Range (0, 2);
								mc.isGoing = true;
								if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
									Global.noOfCustomerServedWearingGlasses += 1;
								}
								for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites.Length; i1++) {
									GameManager.instance.customerSpriteHandler[mc.customerNumber].sprites[i1].sortingLayerName = Global.defaultCharacterLayer[mc.customerNumber];
								}
								mc.target = mc.customerGoingTarget [randomPos];
							}
								
							// Checks whether the coins now waiting reach the collect-all-coins
							// onboarding threshold.
							CheckAllCoinsCollected ();
								
							// delayInDelivery is the time spent waiting, which is the total minus
							// what is left.
							Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal [customerindex].WaitingTime - CustomerHandler.instance.customerDetails [customerindex].WaitingTime;
							Global.tipAmount = tip;
						}
						// Summary values for the last customer served. They are written on every
						// accepted item, not only when an order is complete.
						Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered;
						Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered - CustomerHandler.instance.customerDetails [customerindex].NumberOfItemOrdered;
						Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerindex].ItemName;
                            
						// Re activate the plate
						item.gameObject.SetActive (true);
						// The plate Item has just been reactivated. Its children are hidden next,
						// and once the order icon and the clone are gone, the plate and its
						// ProductManager are reset.
						ResetCustomerOrderScale ();
						for (int i1 = 0; i1 < item.childCount; i1++) {
							item.GetChild (i1).gameObject.SetActive (false);
						}
						
						// Destroy the product in customer
						Destroy (customer.GetChild (i).transform.gameObject);
						
						isItemSelected = false;
						if (selectedObject != null) {
							selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
							Destroy (selectedObject);
							scaleX = 0;
							scaleY = 0;
							doScale = true;
							selectedObject = null;
						}
						// Tells the release handlers to restore the source rather than reset the
						// held item.
						matched = true;
						item.parent.GetComponent<PlateDetails> ().ResetPlate ();
						/* Reset */
						item.GetComponent<SpriteRenderer>().sprite = null;
						item.GetComponent<ProductManager> ().Reset ();
                    }
				} else if (item.GetComponent<ProductDetails>()) {
					switch (itemID) {
					// MainBeverage
					case 548:
                        // Drinks follow the plate flow with these differences. The quest serve is
                        // reported with ID 261 in a new ProductDetails, and the drink counters
                        // rise. The item's children are destroyed rather than hidden, and the
                        // dispenser behind the source is reset through the BeverageManager on its
                        // grandparent, using the source's BeverageDispenser ID.
                        if (item.GetComponent<ProductDetails>().ID == 548) {
                            bool isOrderCompleted = false;
                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
                                isOrderCompleted = true;
                            }

                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails() { ID = 261 }, e_Quest_Type.Serve, isOrderCompleted);
                            int customerindex = customer.GetComponent<CustomerID>().ID;

                            billAmount = item.GetComponent<ProductDetails>().price;
                            coins = item.GetComponent<ProductDetails>().XP;

                            CustomerHandler.instance.customerDetails[customerindex].BillAmount += billAmount;
                            CustomerHandler.instance.customerDetailsForTotal[customerindex].BillAmount += billAmount;
                            CustomerHandler.instance.customerDetails[customerindex].XP += coins;
                            CustomerHandler.instance.customerDetailsForTotal[customerindex].XP += coins;
                            Global.totalNoOfDrinksServed += 1;
                            if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                CustomQuestManager.totalDrinksServed += 1;
                                if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                    CustomQuestManager.totalDrinksServedInLoc += 1;
                            }
                            Global.noOfSmoothiesServedIn7Seconds++;
                            SoundManager.instance.PlaySFX(SoundState.SFX_MAIN_BEVERAGE_DELIVERY);

                            int numberOfItemsOrdered = CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered;
                            if (numberOfItemsOrdered > 0) {
                                for (int k = 0; k < numberOfItemsOrdered; k++) {
                                    if (CustomerHandler.instance.customerDetails[customerindex].ItemID[k] == 548) {
                                        CustomerHandler.instance.customerDetails[customerindex].ItemID.RemoveAt(k);
                                        break;
                                    }
                                }
                                numberOfItemsOrdered--;
                                /*
                                * Reset waiting time if there are items to be ordered
                                */
                                if (numberOfItemsOrdered != 0) {
                                    CustomerHandler.instance.customerDetails[customerindex].WaitingTime += increaseWaitingTime[numberOfItemsOrdered];
                                    customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[numberOfItemsOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                    if (CustomerHandler.instance.customerDetails[customerindex].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime) {
                                        CustomerHandler.instance.customerDetails[customerindex].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime;
                                    }
                                }
                                CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered = numberOfItemsOrdered;
                            }
                            if (numberOfItemsOrdered == 0) {
                                Global.totalNoOfCustomersServed += 1;
                                Global.NoOfCustomersServedInTexMex++;

                                #region CumtomQuest
											
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                    CustomQuestManager.totalCustServed += 1;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        CustomQuestManager.totalCustServedInLoc += 1;

                                    if (CustomerHandler.instance.customerDetailsForTotal[customerindex].NumberOfItemOrdered >= 2) {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                            CustomQuestManager.served2orMoreOrderInLoc += 1;
                                        CustomQuestManager.served2orMoreOrder += 1;
                                    }
                                }

                                #endregion

                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serveACustomers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve700Customers);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.serve1500Customers);
                                /*
                                 * Set is served for this customer
                                 */
                                if (CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerindex].WaitingTime) {
									tip = 4;//Specific tip value
                                    Global.noOfCustomersGaveTipInALevel += 1;
                                    // Once the number of tipping customers reaches the number of
                                    // customer records, for example the fifth tip with five
                                    // records, the tip-every-customer mission is flagged and
                                    // checked.
                                    if (Global.noOfCustomersGaveTipInALevel >= CustomerHandler.instance.customerDetails.Count) {
                                        Global.isCollectTipFromEveryCustomerInMexican = true;
                                        MissionSystemManager.instance.CheckMissions();
                                    }
                                }
                                CustomerHandler.instance.customerDetails[customerindex].IsServed = true;
                                CustomerHandler.instance.customerDetailsForTotal[customerindex].IsServed = true;
                                CustomerHandler.instance.customerDetails[customerindex].TipAmount = tip;
                                #region CustomQuest
										
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                    if (CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime - CustomerHandler.instance.customerDetails[customerindex].WaitingTime <= 3f) {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                            CustomQuestManager.servedWithin3SecInLoc += 1;
                                        CustomQuestManager.servedWithin3Sec += 1;
                                    }
                                }
									
                                #endregion
										
                                CustomerHandler.instance.customerDetailsForTotal[customerindex].TipAmount = tip;

                                Global.tipEarnedInCurrentLevel += tip;
                                Global.noOfCustomersServedInCurrentLevel++;
                                Global.totalTipsEarned += tip;
                                if (tip > 0) {
                                    #region CustomQuest
		
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                        CustomQuestManager.noOfCustGaveTips += 1;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            CustomQuestManager.noOfCustGaveTipsInLoc += 1;
                                    }
											
                                    #endregion									
                                    Global.noOfCustomerWhoPayedTipInALevel++;
                                }

                                Global.totalTipRecievedInALevel += tip;
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn1000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.earn3000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement(GPAchievementID.Earn20000Coins);
													
                                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
                                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip, e_Quest_Activity_Type.CoinsCollect, false);

                                MoveCustomer mc = customer.GetComponent<MoveCustomer>();

                                if (GameManager.instance.RandomBoolean() == true) {
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression")) {
                                        SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                    } else {
                                        SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                    }
                                }

                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious")) {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                            CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
                                        CustomQuestManager.totalNoOfAngryCustServed += 1;
                                    }      
                                }

                                wrongDelivery = false;
								
                                if (mc.customerOrderedSpecialItem != null) {
                                    SpecialItemDetail temp = mc.customerOrderedSpecialItem [0];
                                    if (!temp.IsTimeOver || !temp.IsServed) {
                                        if (!temp.IsOrdered) {
                                            int ID = temp.ItemId;
                                            switch (ID) {
                                            case 549:
                                                mc.InstantiateCherryTart ();
                                                break;
                                            }
                                        }
                                    }
                                    if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
                                        Global.noOfCustomerServedWearingGlasses += 1;
                                    }
                                } else {
                                    int randomPos = UnityEngine.Random.Range (0, 2);
                                    mc.isGoing = true;
                                    if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
                                        Global.noOfCustomerServedWearingGlasses += 1;
                                    }
                                    for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler [mc.customerNumber].sprites.Length; i1++) {
                                        GameManager.instance.customerSpriteHandler [mc.customerNumber].sprites [i1].sortingLayerName = Global.defaultCharacterLayer [mc.customerNumber];
                                    }
                                    mc.target = mc.customerGoingTarget [randomPos];
                                }
								
                                CheckAllCoinsCollected ();
                                
                                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal [customerindex].WaitingTime - CustomerHandler.instance.customerDetails [customerindex].WaitingTime;
                                Global.tipAmount = tip;
                            }
                            
                            
                            
                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered;
                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered - CustomerHandler.instance.customerDetails [customerindex].NumberOfItemOrdered;
                            Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerindex].ItemName;
                            Global.itemServed = "strawberry_smoothie";
                            // Re activate the plate
                            item.gameObject.SetActive (true);
                            ResetCustomerOrderScale ();
                            // Destroy the product in plate
                            for (int i1 = 0; i1 < item.childCount; i1++) {
                                Destroy (item.GetChild (i1).gameObject);
                            }
                            
                            // Destroy the product in customer
                            Destroy (customer.GetChild (i).transform.gameObject);
                            
                            isItemSelected = false;
                            if (itemSelected != null) {
                                itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                                itemSelected.SetActive (true);
                                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                itemSelected = null;
                            }
                            if (selectedObject != null) {
                                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy (selectedObject);
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                            matched = true;
                        }
                        break;
					
					// Crumpet
					case 547:
                        // Crumpets follow the same flow, report ID 262 to the quest, count
                        // crumpets served and play their own sound. The source crumpet is
                        // deactivated instead of restored, so it is used up.
                        if (item.GetComponent<ProductDetails>().ID == 547) {
                            bool isOrderCompleted = false;
                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
                                isOrderCompleted = true;
                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails() { ID = 262 }, e_Quest_Type.Serve, isOrderCompleted);
                            int customerindex = customer.GetComponent<CustomerID>().ID;
                            
                            billAmount = item.GetComponent<ProductDetails>().price;
                            coins = item.GetComponent<ProductDetails>().XP;
                            
                            CustomerHandler.instance.customerDetails[customerindex].BillAmount += billAmount;
                            CustomerHandler.instance.customerDetailsForTotal[customerindex].BillAmount += billAmount;
                            CustomerHandler.instance.customerDetails[customerindex].XP += coins;
                            CustomerHandler.instance.customerDetailsForTotal[customerindex].XP += coins;
                            Global.NoOfCrumpetServed++;

                            SoundManager.instance.PlaySFX(SoundState.SFX_MILKSHAKE_SERVED);
                            
                            int numberOfItemsOrdered = CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered;
                            if(numberOfItemsOrdered > 0){
                                for(int k = 0; k < numberOfItemsOrdered; k++){
                                    if(CustomerHandler.instance.customerDetails[customerindex].ItemID[k] == 547){
                                        CustomerHandler.instance.customerDetails[customerindex].ItemID.RemoveAt(k);
                                        break;
                                    }
                                }
                                numberOfItemsOrdered--;
                                /*
                                * Reset waiting time if there are items to be ordered
                                */
                                if(numberOfItemsOrdered != 0){
                                    CustomerHandler.instance.customerDetails[customerindex].WaitingTime += increaseWaitingTime[numberOfItemsOrdered];
                                    customer.GetComponent<MoveCustomer>().increaseBy = increaseWaitingTime[numberOfItemsOrdered] * customer.GetComponent<MoveCustomer>().decreamentAmount;
                                    if(CustomerHandler.instance.customerDetails[customerindex].WaitingTime > CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime){
                                        CustomerHandler.instance.customerDetails[customerindex].WaitingTime = CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime;
                                    }
                                }
                                CustomerHandler.instance.customerDetails[customerindex].NumberOfItemOrdered = numberOfItemsOrdered;
                            }
                            if(numberOfItemsOrdered == 0){
                                Global.totalNoOfCustomersServed += 1;
                                Global.NoOfCustomersServedInAsiaStreat++;

                                #region CumtomQuest
											
                                if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                    CustomQuestManager.totalCustServed += 1;
                                    if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                        CustomQuestManager.totalCustServedInLoc += 1;

                                    if (CustomerHandler.instance.customerDetailsForTotal[customerindex].NumberOfItemOrdered >= 2) {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                            CustomQuestManager.served2orMoreOrderInLoc += 1;
                                        CustomQuestManager.served2orMoreOrder += 1;
                                    }
                                }

                                #endregion

                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serveACustomers);
                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve700Customers);
                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.serve1500Customers);
                                /*
                                 * Set is served for this customer
                                 */
                                if(CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime / 2f < CustomerHandler.instance.customerDetails[customerindex].WaitingTime){
                                    tip = 4;//Specific tip value
                                    Global.noOfCustomersGaveTipInALevel ++;
                                }
                                CustomerHandler.instance.customerDetails[customerindex].IsServed = true;
                                CustomerHandler.instance.customerDetailsForTotal[customerindex].IsServed = true;
                                CustomerHandler.instance.customerDetails[customerindex].TipAmount = tip;
                                CustomerHandler.instance.customerDetailsForTotal[customerindex].TipAmount = tip;
                                Global.tipEarnedInCurrentLevel += tip;
                                Global.noOfCustomersServedInCurrentLevel++;
                                Global.totalTipsEarned += tip;
                                if (tip > 0) {
                                    #region CustomQuest
		
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection () && PlayerPrefs.GetInt ("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                        CustomQuestManager.noOfCustGaveTips += 1;
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == Global.cityID)
                                            CustomQuestManager.noOfCustGaveTipsInLoc += 1;
                                    }
											
                                    #endregion									
                                    Global.noOfCustomerWhoPayedTipInALevel ++;
                                }

                                Global.totalTipRecievedInALevel += tip;
                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn1000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.earn3000CoinsInTips);
                                GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.Earn20000Coins);
													
                                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(tip, e_Quest_Activity_Type.TipsCollect, false);
                                DailyQuestManager.OnEventForQuest<int, e_Quest_Activity_Type>(billAmount + tip, e_Quest_Activity_Type.CoinsCollect, false);

                                MoveCustomer mc = customer.GetComponent<MoveCustomer>();
								
                                if (GameManager.instance.RandomBoolean() == true) {
                                    if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Normal") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("NoExpression")) {
                                        SoundManager.instance.PlayCustomerVoice(mc.customerVoices[4]);
                                    } else {
                                        SoundManager.instance.PlayCustomerVoice(mc.customerVoices[5]);
                                    }
                                }

                                if (mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Angry") || mc.customerAnimator.GetCurrentAnimatorStateInfo(0).IsName("Furious")) {
                                    if (CustomQuestManager.isEligibleForQuest && MenuSystem.CheckInternetConnection() && PlayerPrefs.GetInt("levelCompletedForQuest", 0) >= 6 && Global.IsQuestActivatedOnBoardingDone == true) {
                                        if (CustomQuestManager.specificQuestLocation[Global.specificQuestLocationIndex] == 11)
                                            CustomQuestManager.totalNoOfAngryCustServedInLoc += 1;
                                        CustomQuestManager.totalNoOfAngryCustServed += 1;
                                    }
                                }

                                wrongDelivery = false;
								
                                if (mc.customerOrderedSpecialItem != null) {
                                    SpecialItemDetail temp = mc.customerOrderedSpecialItem [0];
                                    if (!temp.IsTimeOver || !temp.IsServed) {
                                        if (!temp.IsOrdered) {
                                            int ID = temp.ItemId;
                                            switch (ID) {
                                            case 549:
                                                mc.InstantiateCherryTart ();
                                                break;
                                            }
                                        }
                                    }
                                    if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
                                        Global.noOfCustomerServedWearingGlasses += 1;
                                    }
                                } else {
                                    int randomPos = UnityEngine.Random.Range (0, 2);
                                    mc.isGoing = true;
                                    if (customer.GetComponent<CustomerCharacterstics> ().isWearingGlasses) {
                                        Global.noOfCustomerServedWearingGlasses += 1;
                                    }
                                    for (int i1 = 0; i1 < GameManager.instance.customerSpriteHandler [mc.customerNumber].sprites.Length; i1++) {
                                        GameManager.instance.customerSpriteHandler [mc.customerNumber].sprites [i1].sortingLayerName = Global.defaultCharacterLayer [mc.customerNumber];
                                    }
                                    mc.target = mc.customerGoingTarget [randomPos];
                                }

								CheckAllCoinsCollected ();
                                
                                Global.delayInDelivery = CustomerHandler.instance.customerDetailsForTotal[customerindex].WaitingTime - CustomerHandler.instance.customerDetails[customerindex].WaitingTime;
                                Global.tipAmount = tip;
                            }
                            
                            
                            
                            Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered;
                            Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered - CustomerHandler.instance.customerDetails [customerindex].NumberOfItemOrdered;
                            Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerindex].ItemName;
                            Global.itemServed = "Crumpet";
							
                            // Re activate the plate
                            item.gameObject.SetActive (true);
                            ResetCustomerOrderScale ();
                            
                            // Destroy the product in customer
                            Destroy (customer.GetChild (i).transform.gameObject);
                            
                            isItemSelected = false;
                            itemSelected.SetActive (false);
                            if (itemSelected != null) {
                                itemSelected = null;
                            }
                            if (selectedObject != null) {
                                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy (selectedObject);
                                i = 0;
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                            matched = true;
                            ResetCustomerOrderScale ();
                        }
                        break;
					
					// CherryTart
					case 549:
                        // Tarts report ID 263 and an analytics sale on any tart match, but they
                        // pay only when the customer's special entry 0 was ordered and its time is
                        // not over. Paying marks it served on the customer and on both detail
                        // lists and destroys the customer's special item.
                        if (item.GetComponent<ProductDetails>().ID == 549) {
                            bool isOrderCompleted = false;
                            if (customer.GetComponent<MoveCustomer>().waitingBar.transform.localScale.y > 0.5f) {
                                isOrderCompleted = true;
                            }
                            DailyQuestManager.OnEventForQuest<ProductDetails, e_Quest_Type>(new ProductDetails() { ID = 263 }, e_Quest_Type.Serve, isOrderCompleted);
                            AnalyticsManager.instance.SendAnalyticsEvent(AnalyticsManager.AnalyticsEventName.special_item_sold);

                            MoveCustomer temp = customer.GetComponent<MoveCustomer>();
                            if (temp.customerOrderedSpecialItem != null) {
                                if (temp.customerOrderedSpecialItem [0].IsOrdered) {
                                    if (!temp.customerOrderedSpecialItem [0].IsTimeOver) {
                                        temp.customerOrderedSpecialItem [0].IsServed = true;
                                        CustomerHandler.instance.customerDetails [temp.customerID].IsServedSpecialItem = true;
                                        CustomerHandler.instance.customerDetailsForTotal [temp.customerID].IsServedSpecialItem = true;
                                        Global.NoOfCherryTartServed++;
                                        int customerindex = customer.GetComponent<CustomerID>().ID;
                                        
                                        billAmount = item.GetComponent<ProductDetails>().price;
                                        coins = item.GetComponent<ProductDetails>().XP;
                                        
                                        CustomerHandler.instance.customerDetails[customerindex].BillAmount += billAmount;
									    CustomerHandler.instance.customerDetailsForTotal[customerindex].BillAmount += billAmount;
									    CustomerHandler.instance.customerDetails[customerindex].XP += coins;
									    CustomerHandler.instance.customerDetailsForTotal[customerindex].XP += coins;

                                        wrongDelivery = false;
                                        SoundManager.instance.PlaySFX (SoundState.SFX_SELECT_APPETIZER);
                                        temp.DestroySpecialItem ();
                                        Global.totalItemsOrdered = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered;
                                        Global.totalItemsServed = CustomerHandler.instance.customerDetailsForTotal [customerindex].NumberOfItemOrdered - CustomerHandler.instance.customerDetails [customerindex].NumberOfItemOrdered;
                                        Global.orderedItemsList = CustomerHandler.instance.customerDetails [customerindex].ItemName;
                                        Global.itemServed = "Cheryytart";
                                    }
                                }
                            }
						
                            // Re activate the plate
                            item.gameObject.SetActive (true);
                            // The cleanup from here runs whether or not the payment above ran: the
                            // plate children are destroyed, the slice source is hidden and its
                            // SpecialItem2 reset, and matched is set.
                            ResetCustomerOrderScale ();
                            // Destroy the product in plate
                            for (int i1 = 0; i1 < item.childCount; i1++) {
                                Destroy (item.GetChild (i1).gameObject);
                            }
						
                            isItemSelected = false;
                            if (itemSelected != null) {
                                itemSelected.SetActive (false);
                                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                                itemSelected = null;
                            }
                            if (selectedObject != null) {
                                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                                Destroy (selectedObject);
                                scaleX = 0;
                                scaleY = 0;
                                doScale = true;
                                selectedObject = null;
                            }
                            matched = true;
                        }
                        break;
					}
				}
			}
		}
			
        // After any accepted delivery, every customer and every order icon goes back to its base
        // scale.
        if(matched) {
            for(int i = 0; i < scaleCustomers.Length; i++){
                scaleCustomers[i].customerobj.localScale = new Vector3(scaleCustomers[i].originalScaleX, scaleCustomers[i].originalScaleY, 1);
                customerScaledObj = null;
            }
				
            ResetCustomerOrderScale();
        }
    }
    
    /// <summary>
    /// Until the collect-all-coins onboarding is done, counts coins that are active and still tied
    /// to a place. At exactly three waiting coins it starts DelayCoinCollect and marks onboarding
    /// as playing, with the timer disabled and the start time stored. Two or four waiting coins do
    /// not trigger it.
    /// </summary>
    void CheckAllCoinsCollected () 
    {
        if (!Global.isCollectAllCoinsOnBoardingDone) {
            int temp = 0;
            for (int i = 0; i < CustomerSpawnHandler.instance.coinObj.Length; i++) {
                if (CustomerSpawnHandler.instance.coinObj [i].GetComponent<CoinValue> ().placeID != -1) {
                    if (CustomerSpawnHandler.instance.coinObj [i].gameObject.activeSelf) {
                        temp++;
                    }
                }
            }
            if (temp == 3 && !Global.isCollectAllCoinsOnBoardingDone) {
                StartCoroutine (DelayCoinCollect ());
                // Pause game and set in-game onboarding bool
                OnBoarding.instance.onBoardingPlaying = true;
                OnBoarding.instance.disableTimer = true;
                OnBoarding.instance.timeBeforeOnBoarding = Time.time;
            }
        }
    }

    /// <summary>
    /// Starts the collect-coins onboarding message with a 1-second delay in its own coroutine,
    /// waits 0.25 s of game time, then freezes the game with timeScale 0. The unfreeze is not done
    /// here.
    /// </summary>
    IEnumerator DelayCoinCollect () 
    {
        StartCoroutine (OnBoarding.instance.DisplayOnBoardingAfterDelay (InGameBoardingIDs.collectAllCoins, 1f));
        yield return new WaitForSeconds(0.25f);
        Time.timeScale = 0;
    }
    
    /*
     *	 Function to handle dustbin and discard the selected item
     */
    public void HandleDustBin () 
    {
        // Discards the held item by name. Each kind counts a discard, flags the zero-coin
        // achievement when no coins have been earned yet, shows "-price" with the deduct
        // animation, and sets GameManager.coinsLost to that price, replacing the old value. Cod is
        // returned to its source and cleared rather than destroyed; clones are destroyed and their
        // sources reset or used up. The two achievement checks at the end run even when nothing is
        // held.
        if (selectedObject != null) {
            wrongDelivery = false;
            SoundManager.instance.PlaySFX (SoundState.SFX_DUST_BIN_DUMP);
            string n_cod = "CodCooked";
            string n_codBurnt = "Cod_Burnt";
            // Cod is charged at the cod upgrade level's price. A pan source is reset as placed
            // correctly, which frees the pan.
            if (selectedObject.name.Equals (n_cod) || selectedObject.name.Equals (n_codBurnt)) {
                // Set the score
                if (selectedObject.name.Contains (n_cod) || selectedObject.name.Contains (n_codBurnt)) {
                    if (GameManager.coinsCollected <= 0) {
                        Global.isDishDumpInDustbinWhileEarningZero = true;
                        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                    }
                    
                    Global.discardDishesIntoDustbinInALevel++;
                    
                    IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1];
                    scoreDeduction.text = "-" + ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                    scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                    GameManager.coinsLost = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                }
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails> ()) {
                    selectedObject.transform.position = itemPos;
                    selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInRightPlace();
                } else {
                    if (selectedObject.transform.parent != null) {
                        // A cod from storage is blanked, hidden and renamed, and the storage gets
                        // its collider back so it can take another cod.
                        if (selectedObject.transform.parent.name.Contains ("Storage")) {
                            selectedObject.transform.position = itemPos;
                            selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                            selectedObject.transform.parent.GetComponent<BoxCollider> ().enabled = true;
                            selectedObject.GetComponent<IngredientDetails> ().ID = -1;
                            selectedObject.GetComponent<IngredientDetails> ().price = 0;
                            selectedObject.name = "Cooked Ingredients";
                            selectedObject.SetActive (false);
                        }
                    }
                }
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            } else if (selectedObject.name.Contains ("Ketchup_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [0].upgradeLevel) 
                || selectedObject.name.Contains ("Mustard_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [3].upgradeLevel) 
                || selectedObject.name.Contains ("MushyBeans_" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade [4].upgradeLevel)) {
                // Condiments are charged the price of ingredient upgrade 0, 3 or 4, chosen by
                // name. Ketchup and mustard stacks come back by the digit in the name, and mushy
                // beans get their spoon back.
                selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                int ingredientID = selectedObject.GetComponent<IngredientDetails> ().ID;
                if (selectedObject.name.Contains ("Ketchup_")) {
                    ingredientID = 0;
                } else if (selectedObject.name.Contains ("Mustard_")) {
                    ingredientID = 3;
                } else if (selectedObject.name.Contains ("MushyBeans_")) {
                    ingredientID = 4;
                    mushybeansOnBowlSpoon.SetActive (true);
                }
                if (selectedObject.name.Contains ("Ketchup_") || selectedObject.name.Contains ("Mustard_")) {
                    int sauceNo = 0;
                    if (selectedObject.name.Contains ("0")) {
                        sauceNo = 0;
                    } else if (selectedObject.name.Contains ("1")) {
                        sauceNo = 1;
                    } else if (selectedObject.name.Contains ("2")) {
                        sauceNo = 2;
                    } else if (selectedObject.name.Contains ("3")) {
                        sauceNo = 3;
                    }
                    
                    if (selectedObject.name.Contains("Ketchup")) {
                        ketchupChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
                        kechupChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
                    } else {
                        mustardChunk [sauceNo].obj [0].GetComponent<SpriteRenderer> ().enabled = true;
                        mustardChunkShadow.transform.GetChild (sauceNo).gameObject.SetActive (true);
                    }
                }
                IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredientID];
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }
                
                Global.discardDishesIntoDustbinInALevel++;
                
                scoreDeduction.text = "-" + ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            } else if (selectedObject.name.Equals ("Main Beverage")) {
                // A discarded drink is charged its ProductDetails price, and its dispenser is
                // reset as after a delivery.
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails> ().price;
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails> ().price;
                itemSelected.transform.parent.parent.GetComponent<BeverageManager>().ResetAfterRightDelivery(itemSelected.GetComponent<BeverageDispenser>().ID);
                itemSelected.SetActive (true);
                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                itemSelected = null;
                isItemSelected = false;
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            } else if (selectedObject.name.Contains ("HandCutChips_")) {
                // Chips are charged ingredient upgrade 2's price and used up.
                selectedObject.GetComponent<SpriteRenderer> ().sprite = null;
                IngredientUpgrade ingredientUpgrades = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2];
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                
                if (selectedObject.name.Contains ("HandCutChips_")) {
                    int handCutChipNo = 0;
                    if (selectedObject.name.Contains ("0")) {
                        handCutChipNo = 0;
                    } else if (selectedObject.name.Contains ("1")) {
                        handCutChipNo = 1;
                    } else if (selectedObject.name.Contains ("2")) {
                        handCutChipNo = 2;
                    }
                    handCutChipsTissue [handCutChipNo].SetActive (false);
                    HandCutChipsFryer.instance.handCutChips [handCutChipNo].SetActive (false);
                }            
                scoreDeduction.text = "-" + ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = ingredientUpgrades.price [ingredientUpgrades.upgradeLevel];
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            } else if (selectedObject.name.Contains ("Crumpet")) {
                // A discarded crumpet is charged its price, and the source crumpet is deactivated.
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails> ().price;
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails> ().price;
                itemSelected.SetActive (false);
                itemSelected = null;
                isItemSelected = false;
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            } else if (selectedObject.name.Contains ("SpecialItem2")) {
                // A discarded tart slice is used up through SpecialItem2.ResetAfterRightDelivery.
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                scoreDeduction.text = "-" + selectedObject.GetComponent<ProductDetails> ().price;
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = selectedObject.GetComponent<ProductDetails> ().price;
                itemSelected.SetActive (false);
                itemSelected.transform.parent.GetComponent<SpecialItem2>().ResetAfterRightDelivery();
                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                itemSelected = null;
                isItemSelected = false;
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
                canMatchWithCustomers = false;
            } else if (selectedObject.name.Contains ("Item") && itemSelected != null) {
                // A discarded plate empties its source: the sprite is cleared, the children hidden
                // and the slab sprite shown, productPrice is charged, and then the plate and its
                // ProductManager are reset. This path needs itemSelected to be set.
                itemSelected.GetComponent<SpriteRenderer> ().sprite = null;
                itemSelected.SetActive (true);
                for (int k = 0; k < itemSelected.transform.childCount; k++) {
                    itemSelected.transform.GetChild (k).gameObject.SetActive (false);
                }
                itemSelected.GetComponent<SpriteRenderer> ().enabled = true;
                itemSelected.transform.parent.GetComponent<SpriteRenderer>().enabled = true;
                if (GameManager.coinsCollected <= 0) {
                    Global.isDishDumpInDustbinWhileEarningZero = true;
                    GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discardAnyDishWhileYouHave0CoinsInALevel);
                }

                Global.discardDishesIntoDustbinInALevel++;
                
                scoreDeduction.text = "-" + itemSelected.GetComponent<ProductManager> ().productPrice;
                scoreDeductionAnimator.SetTrigger ("DeductTrigger");
                GameManager.coinsLost = itemSelected.GetComponent<ProductManager> ().productPrice;
                itemSelected.transform.parent.GetComponent<PlateDetails> ().ResetPlate ();
                itemSelected.GetComponent<ProductManager> ().Reset ();
                itemSelected = null;
                isItemSelected = false;
                selectedObject.transform.localScale = new Vector3 (scaleX, scaleY, selectedObject.transform.localScale.z);
                Destroy (selectedObject);
                scaleX = 0;
                scaleY = 0;
                doScale = true;
                selectedObject = null;
            }
        }
        CustomAchievementsManager.instance.CheckAchievements (CustomAchievementsIDs.discard10DishesIntoTheRecycleBinInOneLevel);
        GPAchievementManager.instance.CheckGPAchievement (GPAchievementID.discard10DishesIntoTheRecycleBinInOneLevel);
    }

    /*
     *	To Enable DustBin Collider
     */
    public void EnableDustBinCollider () 
    {
        // With the dustbin's collider off, raycasts pass through it, so nothing can be dropped in
        // or tapped on it.
        dustbin.GetComponent<BoxCollider> ().enabled = true;
    }
    
    /*
     *	To Disable DustBin Collider
     */
    public void DisableDustBinCollider () 
    {
        dustbin.GetComponent<BoxCollider> ().enabled = false;
    }

    /*
     * function to reset customer order scale....
     */
    void ResetCustomerOrderScale () 
    {
        // Puts every order icon of every customer with at least one detail entry back to its base
        // scale. Plate products are recognised by ProductDetails ID 531 to 546, and drinks,
        // crumpets and tarts by a GameObject name equal to "548", "547" or "549". The z scale
        // becomes 1.
        for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++) {
            if (CustomerHandler.instance.Customers [i].GetComponent<MoveCustomer> ().customerDetail != null) {
                if (CustomerHandler.instance.Customers [i].GetComponent<MoveCustomer> ().customerDetail.Count > 0) {
                    for (int j = CustomerHandler.instance.Customers [i].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--) {

                        switch (CustomerHandler.instance.Customers [i].GetChild (j).GetComponent<ProductDetails> ().ID) {
                        // CrumpetToast
                        case 531:
                        // EssexPlate
                        case 532:
                        // CrispyBreadRoll
                        case 533:
                        // ManchesterPlate
                        case 534:
                        // FishAndCips
                        case 535:
                        // KentPlate
                        case 536:
                        // Cornwall
                        case 537:
                        // SeafoodItem1
                        case 538:
                        // WelschPlate
                        case 539:
                        // SeafoodItem2
                        case 540:
                        // TartarBeansPlate
                        case 541:
                        // SeafoodItem3
                        case 542:
                        // GarlicBreadSlices
                        case 543:
                        // ClassicPasty
                        case 544:
                        // ChunkyChips
                        case 545:
                        // GarlicBreadSlice
                        case 546:
                            CustomerHandler.instance.Customers [i].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [0], deliveryItemOrignalScale [0], 1);
                            break;
                        }
                        
                        if (CustomerHandler.instance.Customers [i].GetChild (j).gameObject.name == (548).ToString ()) {
                            CustomerHandler.instance.Customers [i].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [1], deliveryItemOrignalScale [1], 1);
                        }
                        if (CustomerHandler.instance.Customers [i].GetChild (j).gameObject.name == (547).ToString ()) {
                            CustomerHandler.instance.Customers [i].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [2], deliveryItemOrignalScale [2], 1);
                        }
                        if (CustomerHandler.instance.Customers [i].GetChild (j).gameObject.name == (549).ToString ()) {
                            CustomerHandler.instance.Customers [i].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [3], deliveryItemOrignalScale [3], 1);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Same reset limited to Customers[customerID], so the index must be valid.
    /// </summary>
    public void ResetCustomerOrderScale (int customerID) 
    {    
        if (CustomerHandler.instance.Customers [customerID].GetComponent<MoveCustomer> ().customerDetail != null) {
            if (CustomerHandler.instance.Customers [customerID].GetComponent<MoveCustomer> ().customerDetail.Count > 0) {
                for (int j = CustomerHandler.instance.Customers [customerID].childCount - 1; j >= CustomerHandler.customerDefaultChildCount; j--) {
                                  
                    switch (CustomerHandler.instance.Customers [customerID].GetChild (j).GetComponent<ProductDetails> ().ID) {
                    // CrumpetToast
                    case 531:
                    // EssexPlate
                    case 532:
                    // CrispyBreadRoll
                    case 533:
                    // ManchesterPlate
                    case 534:
                    // FishAndCips
                    case 535:
                    // KentPlate
                    case 536:
                    // Cornwall
                    case 537:
                    // SeafoodItem1
                    case 538:
                    // WelschPlate
                    case 539:
                    // SeafoodItem2
                    case 540:
                    // TartarBeansPlate
                    case 541:
                    // SeafoodItem3
                    case 542:
                    // GarlicBreadSlices
                    case 543:
                    // ClassicPasty
                    case 544:
                    // ChunkyChips
                    case 545:
                    // GarlicBreadSlice
                    case 546:
                        CustomerHandler.instance.Customers [customerID].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [0], deliveryItemOrignalScale [0], 1);
                        break;
                    }
                    
                    if (CustomerHandler.instance.Customers [customerID].GetChild (j).gameObject.name == (548).ToString ()) {
                        CustomerHandler.instance.Customers [customerID].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [1], deliveryItemOrignalScale [1], 1);
                    }
                    if (CustomerHandler.instance.Customers [customerID].GetChild (j).gameObject.name == (547).ToString ()) {
                        CustomerHandler.instance.Customers [customerID].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [2], deliveryItemOrignalScale [2], 1);
                    }
                    if (CustomerHandler.instance.Customers [customerID].GetChild (j).gameObject.name == (549).ToString ()) {
                        CustomerHandler.instance.Customers [customerID].GetChild (j).localScale = new Vector3 (deliveryItemOrignalScale [3], deliveryItemOrignalScale [3], 1);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Slides the held object toward destinationPos at Global.traverseBackSpeed units per second,
    /// one step per frame end, until it is within 0.05, and then calls OnMouseUpCustom1. For
    /// example, 2 units at speed 10 take about 0.2 s. With nothing held it ends at once without
    /// that call.
    /// </summary>
    IEnumerator TraverseBack () 
    {
        if (selectedObject != null) {
            while (Vector2.Distance ((Vector2)selectedObject.transform.position, destinationPos) > 0.05f) {
                // Each step assigns a Vector2, so z becomes 0. Time.deltaTime is scaled, so while
                // timeScale is 0, as DelayCoinCollect sets it, the slide does not advance.
                selectedObject.transform.position = Vector2.MoveTowards (selectedObject.transform.position, destinationPos, Time.deltaTime * Global.traverseBackSpeed);
                yield return new WaitForEndOfFrame ();
            }
            OnMouseUpCustom1 ();
        }
    }
    
    /*
     *	Function to Disable all Plate Particles
     */
    void DisablePlateParticle () 
    {
    }

    /*
     *	Function to Enable the beverage steam particles
     */
    void EnablePlateParticle () 
    {
        // Shows steam for each dispenser whose ProductDetails ID is 4 and whose sprite is visible.
        for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++) {
            if (BeverageManager.instance.colaDispencer [i].GetComponent<ProductDetails> ().ID == 4) {
                if (BeverageManager.instance.colaDispencer [i].GetComponent<SpriteRenderer> ().enabled) {
                    BeverageManager.instance.steamParticle [i].gameObject.SetActive (true);
                }
            }
        }
    }
    
    /*
     * Function to Disable all Particles
     */
    public void DisableAllParticles () 
    {
        // Hides every steam particle, whatever state the dispensers are in.
        for (int i = 0; i < BeverageManager.instance.steamParticle.Length; i++) {
            BeverageManager.instance.steamParticle [i].gameObject.SetActive (false);
        }
    }
   
    IEnumerator StopParticle (int id) 
    {
        yield return new WaitForSeconds (1f);
    }
    
    /// <summary>
    /// Runs 5 s after the first plate serve of a window. Three or more serves in that time trigger
    /// the mission, and the count is then cleared so the next serve opens a new window. With serves
    /// at 0, 2 and 4 s the count is 3 at 5 s and the mission fires; a serve at 6 s starts over.
    /// </summary>
    void CheckServe3CodIn5Seconds () 
    {
        if (currentServeCodIn5Seconds >= 3) {
            MissionSystemManager.instance.Serve3CodIn5Seconds();
        }
        currentServeCodIn5Seconds = 0;
    }
}
