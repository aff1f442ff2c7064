/*
 * Prepares the kitchen station when gameplay starts and resets dragged items when they are
 * dropped. Awake marks items unlocked for the current level before Start calls StartGameplay,
 * which reads those unlock flags. StartGameplay turns on slabs, frying pans or auto-cooker pans,
 * cola dispensers and ingredient chunks, with counts and sprites taken from the per-city upgrade
 * data. While the component is enabled, a per-frame callback subscribed to MenuSystem.OnUpdate
 * enlarges the current selectedObject once, gated by doScale. resetSelected and resetSelected1
 * later return or destroy that object, restore its scale from scaleX/scaleY and set doScale again
 * so the next selection is enlarged too.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public partial class MaxiconKitchenManager : MonoBehaviour
{
	#region VARIABLES AND REFERENCES
	private Transform customerScaledObj;
	public ScaleCustomers[] scaleCustomers;
	private ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();
	private Transform scaledPlatformPlate;
	/// <summary>
	/// Upper size limit for a delivery item. It is copied into maxScaledSizeOfDeliveryItem, so the
	/// instance value can change without touching the constant.
	/// </summary>
	private const float MAXSCALEDSIZEOFDELIVERYITEM = 0.15f;
	/// <summary>
	/// Backing field for the instance property. Awake fills it only when it is still empty.
	/// </summary>
	private static MaxiconKitchenManager _instance;
	public Image autoCookerUI, autoCookerUI2;
	public string autoCookerName;
	public Image riceUI;
	public string riceUIName;
	public Image saladUI;
	public string saladUIName;
	public Transform  targetPosForCollectable;
	public InputType inputType;
	public GameObject pauseBtn;
	public Text scoreDeduction;
	public Animator scoreDeductionAnimator;
	public GameObject resultScreen;

    public GameObject selectedObject,itemSelected,dustbin;
	public Transform[] storage;
	public GameObject[] storageParticle;
    public Sprite[] foodWarmerSprites;
	public string[] foodWarmerSpritesNames;
	public SpriteRenderer foodWarmerSpriteRendrer;
    private bool isObjScaled;
    private float maxScaledSizeOfDeliveryItem = MAXSCALEDSIZEOFDELIVERYITEM;
	public float[] deliveryItemOrignalScale;

	/// <summary>
	/// Indexed by the matching ingredient upgrade level. In auto-cooker mode StartGameplay shows
	/// element [level].sprite[0] on the cooker pan.
	/// </summary>
	public FryingPanIngredientsCombinations[] fryingPanQuesadillaCombination;
	public FryingPanIngredientsCombinations[] fryingPanChickenSteakCombination;
	public FryingPanIngredientsCombinations[] fryingPanChickenChimichangaCombination;

	/// <summary>
	/// Each chunk array is indexed by an upgrade level. StartGameplay activates every object in the
	/// element for the current level.
	/// </summary>
	public IngredientChunk[] plateChunk;
	public IngredientChunk[] riceChunk;
	public IngredientChunk[] saladChunk;
	public IngredientChunk[] sourCreamChunk;
	public IngredientChunk[] quesadillaChunk;
	public IngredientChunk[] chickenSteakChunk;
	public IngredientChunk[] chimichangaChunk;

	public ProductSprite[] productSprite;
	public MainDishDeliverySprite[] mainDishDeliverySprite;
	/// <summary>
	/// slab[i] is paired with slabLock[i]. StartGameplay activates slabs up to the slab capacity
	/// and hides their matching locks.
	/// </summary>
	public Transform[] slab;
	public GameObject[] plateParticleObject;
	public ParticleSystem[] pastaReadyParticleObject;
	public GameObject[] slabLock;
	public GameObject[] appetizerPlates;
	/// <summary>
	/// Pans 0–3 use appliance upgrade 1, pans from 4 use upgrade 5 and pans from 8 use upgrade 6.
	/// The later groups take their sprites from fryingPanSprites with offsets 4 and 8.
	/// </summary>
	public Transform[] fryingPan;
	public Transform fryingPanParentObj;
	public GameObject[] ingredientCookable;
	public GameObject autoCooker;
	public Sprite[] fryingPanSprites;
	public string[] fryingPanSpritesNames;

	public GameObject[] appetizerRaw;
	public GameObject[] sourCream;
	public GameObject[] salad;
	public GameObject[] rice;

	public Sprite[] cornDelivarySprite;
	public string[] cornDelivarySpriteNames;

	public Sprite[] smoothieDeliverySprite;
	public string[] smoothieDeliverySpriteNames;

	public Sprite[] churrosDeliverySprite;
	public string[] churrosDeliverySpriteNames;

	public GameObject refillSpecialItem;
	public GameObject stewPot;

	public Sprite[] plateSprites;
	public string[] plateSpritesNames;
	public Sprite[] quesadillaSprites;
	public string[] quesadillaSpritesNames;
	public Sprite[] chickensteakSprites;
	public string[] chickensteakSpritesNames;
	public Sprite[] chimichangaSprites;
	public string[] chimichangaSpritesNames;
	public Sprite[] sourcreamSprites;
	public string[] sourcreamSpritesNames;
	public Sprite[] saladSprites;
	public string[] saladSpritesNames;
	public Sprite[] riceSprites;
	public string[] riceSpritesNames;

	/// <summary>
	/// Position that resetSelected1 moves a cooked main item back to when it is dropped in the
	/// wrong place.
	/// </summary>
	private Vector3 itemPos = new Vector3(0, 0,0);
	private Vector3 mousePositionPressed;
	private Vector3 mousePositionMoved;
	private Vector3 mousePositionMoved1;
	private float scaleOnDrag=1.15f;
	private float platesOrignalScale = 0.9f;
	private float scaleOffset = 20f;
	/// <summary>
	/// Default drag offset. StartGameplay replaces it with a value based on screen height.
	/// </summary>
	private float offsetY = 50f;
    /// <summary>
    /// Scale saved for the selected item. resetSelected1 restores it and then sets both values to
    /// zero.
    /// </summary>
    private float scaleX;
    private float scaleY;
	private bool moved;
	public bool isItemSelected;
    /// <summary>
    /// Stays true until the per-frame update enlarges a selection. resetSelected1 sets it back to
    /// true.
    /// </summary>
    private bool doScale = true;
	private bool matched,canMatchWithCustomers;
    public Sprite shadowGlassSprites;
	public string shadowGlassSpritesName;
    public Sprite churrosShadowSprites;
	public string churrosShadowSpritesName;

	/// <summary>
	/// Keys are ingredient IDs in ascending order, each followed by a comma, trailing comma
	/// included, so a lookup needs that exact text. For example, the key "0,1,2," gives product 4
	/// and "4,5," gives 9.
	/// </summary>
	public IDictionary<string, int> productIDsDictionary = new Dictionary<string,int>(){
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
	public BoxCollider churrosTray;
	public RaycastHit hit1;
	private bool checkWithPlate, playPlatePutDownSound;
	private int coinIndex = -1;
	private bool isRefillButtonPressed;
    private Vector2 destinationPos=Vector2.zero;
    private bool wrongDelivery=true;
	public bool shouldMove;
	private bool shouldPlaySFX;

    public GameObject[] smoothiesForCheckMission;
	public GameObject[] cornForCheckMission;

    /// <summary>
    /// Returns the cached manager or searches the scene for one on first access. The result is null
    /// if no manager exists.
    /// </summary>
    public static MaxiconKitchenManager instance
	{
		get
		{
			if (_instance == null) 
			{
                _instance = FindObjectOfType<MaxiconKitchenManager>();
			}
			return _instance;	
		}	
	}
	#endregion

	#region MONOBEHAVIOUR FUNCTIONS
	/// <summary>
	/// A later duplicate does not replace an existing instance and is not removed.
	/// </summary>
	void Awake()
	{
		if (_instance == null) 
		{
            _instance = this;
		} 
		
		// Unlocking runs only inside gameplay, so flags are set before Start reads them in
		// StartGameplay.
		if(MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			CheckForItemUnlocking (Global.levelNumber);
		}
        // In auto-cooker mode the manual pans and cookable ingredients are hidden and the auto
        // cooker is shown instead.
        if (Global.isAutoCookerEnabledForMaxicon)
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

    /// <summary>
    /// Inside each slab's "Item" child, children with IDs 14–19 get the sprite that matches their
    /// ingredient upgrade level. The ID maps to an upgrade index, so 14→0, 15→1, 16→2, 17→3, 18→4
    /// and 19→5. Children with other IDs keep their sprite.
    /// </summary>
    void ChangeItemSpriteAccordingToUpgradeLevel()
    {
		for (int i = 0; i < slab.Length; i++)
		{
			Transform slabChild = slab[i].Find("Item");
			IngredientUpgrade ingredientUpgrade;
			int upgradeIndex=0;
			for (int j = 0; j < slabChild.childCount; j++)
			{
				switch (slabChild.GetChild(j).GetComponent<IngredientDetails>().ID)
				{
					case 14:
						upgradeIndex = 0;
						ingredientUpgrade =UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = quesadillaSprites[ingredientUpgrade.upgradeLevel];
						break;
					case 15:
						upgradeIndex = 1;
						ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = chickensteakSprites[ingredientUpgrade.upgradeLevel];
						break;
					case 16:
						upgradeIndex = 2;
						ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = chimichangaSprites[ingredientUpgrade.upgradeLevel];
						break;
					case 18:
						upgradeIndex = 4;
						ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = saladSprites[ingredientUpgrade.upgradeLevel];
						break;
					case 17:
						upgradeIndex = 3;
						ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = sourcreamSprites[ingredientUpgrade.upgradeLevel];
						break;
					case 19:
						upgradeIndex = 5;
						ingredientUpgrade = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[upgradeIndex];
						slabChild.GetChild(j).GetComponent<SpriteRenderer>().sprite = riceSprites[ingredientUpgrade.upgradeLevel];
						break;
				}
			}
		}
    }

    void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means the update callback runs only
		// while this component is enabled.
		MenuSystem.OnUpdate += MaxiconKitchenManagerUpdate;
	}

	void OnDisable()
	{
		MenuSystem.OnUpdate -= MaxiconKitchenManagerUpdate;
	}

    
    /// <summary>
    /// The HUD is refreshed in every menu state, but the kitchen is built only in InGameState.
    /// </summary>
    void Start()
    {
        PlayerExperience.SetHUDValue();
        if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
        {
            StartGameplay();
       
        }
    }

    private void StartGameplay()
    {
        PlayerExperience.CalculatePlayerExperience();
        // Appliance upgrade 0 sets the slab count through capacity[upgradeLevel]. For example,
        // with capacity {2,3,4} at level 1, slabs 0–2 are activated and become fully opaque.
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
		int slabCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
		for (int i = 0; i <slabCapacity ; i++)
		{
			slab[i].gameObject.SetActive(true);
			slab[i].gameObject.GetComponent<SpriteRenderer>().color =new Color32(255, 255, 255, 255);
			slabLock[i].SetActive(false);
		}
        if (!Global.isAutoCookerEnabledForMaxicon)
        {
            applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1];
            int panCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
            for (int i = 0; i < panCapacity; i++)
            {
                fryingPan[i].gameObject.SetActive(true);
                fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
            }
            if (Global.ChickenSteakUnlocked != 0)
            {
                applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
                panCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
                // The loop starts at 4, so capacity works as an end index rather than a count. A
                // capacity of 6 activates pans 4 and 5, and a capacity of 4 or less activates
                // none.
                for (int i = 4; i < panCapacity; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[4 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel];
                }
            }
            if (Global.ChimichangaUnlocked != 0)
            {
                applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6];
                panCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
                // Same end-index rule as above, starting at pan 8 and using sprite offset 8.
                for (int i = 8; i < panCapacity; i++)
                {
                    fryingPan[i].gameObject.SetActive(true);
                    fryingPan[i].gameObject.GetComponent<SpriteRenderer>().sprite = fryingPanSprites[8 + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6].upgradeLevel];
                }
            }
        }
        else
        {
            // With the auto cooker, each of the three cooker pans shows the first combination
            // sprite for its ingredient's upgrade level.
            int i = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanTexMex.quesadillaPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanQuesadillaCombination[i].sprite[0];
            i = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanTexMex.chickenSteakPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanChickenSteakCombination[i].sprite[0];
            i = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel;
            AutoCookerManager.instance.autoCookerPanTexMex.chimichangaPan.GetChild(0).GetComponent<SpriteRenderer>().sprite = fryingPanChickenChimichangaCombination[i].sprite[0];
        }
		applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
		int colaDispenserCapacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
		// Appliance upgrade 2 decides how many cola dispensers are shown.
		// StartPreparingMainBeverage later uses their active state to pick which ones to start.
		for (int i = 0; i < colaDispenserCapacity; i++)
		{
			BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive (true);
			BeverageManager.instance.SetMainBeverageDispenser (i);
		}
        // Plate chunks follow appliance upgrade 3. Quesadilla, salad and sour cream chunks are
        // always shown, while chicken steak, chimichanga and rice chunks need their unlock flag.
        for (int i = 0; i < plateChunk[(UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel)].obj.Length; i++)
        {
            plateChunk[(UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel)].obj[i].SetActive(true);
        }
        for (int i = 0; i < quesadillaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; i++)
        {
            quesadillaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[i].SetActive(true);
        }
		for (int i = 0; i < saladChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj.Length; i++)
		{
			saladChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel].obj[i].SetActive(true);
		}
		for (int i = 0; i < sourCreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; i++)
		{
			sourCreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[i].SetActive(true);
		}
        if (Global.ChickenSteakUnlocked != 0)
        {
            for (int i = 0; i < chickenSteakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; i++)
            {
                chickenSteakChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[i].SetActive(true);
            }

        }
        if (Global.ChimichangaUnlocked != 0)
        {
            for (int i = 0; i < chimichangaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; i++)
            {
                chimichangaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[i].SetActive(true);
            }
        }
        if (Global.RiceUnlocked != 0)
        {
            for (int i = 0; i < riceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; i++)
            {
                riceChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[i].SetActive(true);
            }
        }
		// Integer arithmetic truncates here. With a 1080-pixel screen, a tablet gets 1080*7/200 =
		// 37 and a phone gets 1080*7/100 = 75.
		if(Global.isTablet)
		{
            offsetY = Screen.height*7/200;
         }
		else
		{
            offsetY = Screen.height*7/100;
          }
        // Runs after the chunks are activated so the slab items match the current ingredient
        // upgrade levels.
        ChangeItemSpriteAccordingToUpgradeLevel();
        applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int index = applianceUpgrade.upgradeLevel;
        int storageCapacity = applianceUpgrade.capacity[index];
       
		// The food warmer sprite index is storage capacity minus one, so a capacity of 3 shows
		// foodWarmerSprites[2].
		foodWarmerSpriteRendrer.sprite=foodWarmerSprites[storageCapacity-1];
    }

    /// <summary>
    /// Because doScale becomes false at once, enlargement happens once per selection. Objects named
    /// "Item", "Item(Clone)" or matching the current-level quesadilla are skipped.
    /// </summary>
    private void MaxiconKitchenManagerUpdate()
	{
        if(selectedObject!=null && doScale == true)
        {
            doScale = false;
            float tempMainCourseScale = 1.15f;
            float tempAppetizerScale = 1.75f;
            float tempSpecialItem2 = 2.5f;
            if(selectedObject.name.Contains("Quesadilla" + UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel)==false && !selectedObject.name.Equals("Item") && !selectedObject.name.Equals("Item(Clone)"))
            {
                // A name with neither "Appetizer" nor "SpecialItem2": a main beverage resets to
                // scale 1, and anything else is multiplied by 1.75 in x and y (0.4 becomes 0.7).
                if (selectedObject.name.Contains("Appetizer") == false && selectedObject.name.Contains("SpecialItem2") == false)
                {
                    if (selectedObject.name.Contains("Main Beverage"))
                        selectedObject.transform.localScale = new Vector3(1f, 1f, 1f);
                    else
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * tempAppetizerScale, selectedObject.transform.localScale.y * tempAppetizerScale, selectedObject.transform.localScale.z);
                }
                else
                {
                    // A name with "Appetizer" or "SpecialItem2" grows by 2.5 when it also has
                    // SourCream, Salad or Rice in it, and by 1.15 otherwise. Depth is never
                    // changed.
                    if (!selectedObject.name.Contains("SourCream") && !selectedObject.name.Contains("Salad") && !selectedObject.name.Contains("Rice"))
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * tempMainCourseScale, selectedObject.transform.localScale.y * tempMainCourseScale, selectedObject.transform.localScale.z);
                    else
                        selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * tempSpecialItem2, selectedObject.transform.localScale.y * tempSpecialItem2, selectedObject.transform.localScale.z);
                }
            }

        }
    }

    /// <summary>
    /// Each unlock flag moves from 0 to 1 at most once, so repeated calls do not increase
    /// totalNumberOfItemsUnlocked again. Corn, chicken steak and chimichanga add 2, while rice and
    /// churros add 1.
    /// </summary>
    public void CheckForItemUnlocking(int levelNo)
    {
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].unlockLevel)
        {
            if (Global.CornUnlocked == 0)
            {
                Global.CornUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].unlockLevel)
        {
            if (Global.ChickenSteakUnlocked == 0)
            {
                Global.ChickenSteakUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].unlockLevel)
        {
            if (Global.ChimichangaUnlocked == 0)
            {
                Global.ChimichangaUnlocked = 1;
                Global.totalNumberOfItemsUnlocked += 2;
            }
        }
        if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].unlockLevel)
        {
            if (Global.RiceUnlocked == 0)
            {
                Global.RiceUnlocked = 1;
                Global.totalNumberOfItemsUnlocked ++;
            }
        }
        if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].unlockLevel)
        {
            if (Global.ChurrosUnlocked == 0)
            {
                Global.ChurrosUnlocked = 1;
                Global.totalNumberOfItemsUnlocked ++;
            }
        }

        // The churros tray collider is active only when churros are unlocked and the count is
        // positive, so an empty tray cannot be interacted with.
        if(Global.ChurrosUnlocked != 0 && Global.ChurrosCount > 0)
        {
            churrosTray.enabled = true;
        }
        else
        {
            churrosTray.enabled = false;
        }
        
        ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];
        int index = applianceUpgrade.upgradeLevel;
        int storageCapacity = applianceUpgrade.capacity[index];
        // Appliance upgrade 4 sets how many storage slots appear. The same capacity picks the food
        // warmer sprite.
        for (int i = 0; i <storageCapacity ; i++)
        {
            storage[i].gameObject.SetActive(true);
        }
		foodWarmerSpriteRendrer.sprite=foodWarmerSprites[storageCapacity-1];
		if (Global.CornUnlocked != 0)
        {
			stewPot.SetActive(true);
            appetizerRaw[(UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].upgradeLevel)].SetActive(true);
            applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[7];
            index = applianceUpgrade.upgradeLevel;
            storageCapacity = applianceUpgrade.capacity[index];
            // First every appetizer plate is shown dimmed (alpha 100) with its first child
            // visible. The next loop then makes the first storageCapacity plates opaque and hides
            // that child, so the order of these loops matters.
            for (int i = 0; i < appetizerPlates.Length; i++)
            {
                appetizerPlates[i].SetActive(true);
				appetizerPlates[i].GetComponent<SpriteRenderer>().enabled = true;
				appetizerPlates[i].GetComponent<SpriteRenderer>().color =new Color32(255, 255,255, 100);
				appetizerPlates[i].transform.GetChild(0).gameObject.SetActive(true);
            }
			for (int i = 0; i < storageCapacity; i++)
			{
				appetizerPlates[i].GetComponent<SpriteRenderer>().color =new Color32(255, 255, 255, 255);
				appetizerPlates[i].transform.GetChild(0).gameObject.SetActive(false);
			}
        }
    }

	/// <summary>
	/// Only dispensers whose parent StartGameplay activated get a drop shown and are started.
	/// </summary>
	public void StartPreparingMainBeverage()
	{
		
		for (int i = 0; i < BeverageManager.instance.colaDispencer.Length; i++)
		{
			if (BeverageManager.instance.colaDispencer [i].transform.parent.gameObject.activeSelf == true)
			{
				BeverageManager.instance.colaDrop [i].gameObject.SetActive (true);
				BeverageManager.instance.StartNow (i);
			}
		}
	}

	IEnumerator StopParticle(int id)
	{		
		yield return new WaitForSeconds(1f);
	}

    /// <summary>
    /// A cooked or burnt quesadilla, chicken steak or chimichanga is always marked to move back.
    /// </summary>
    void resetSelected()
	{
		if(selectedObject.name.Equals("Quesadilla")||selectedObject.name.Equals("Quesadilla_Burnt")||selectedObject.name.Equals("ChickenSteak")||selectedObject.name.Equals("ChickenSteak_Burnt")||selectedObject.name.Equals("Chimichanga")||selectedObject.name.Equals("Chimichanga_Burnt"))
		{
            if (selectedObject.transform.parent != null )
            {
                if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
                {
                    shouldMove = true;
                }
			}
			shouldMove = true;

		}
		else
		{
			// If ProductManager reports the item was added and a plate check was pending, both
			// flags are cleared and the dragged item is destroyed. Otherwise it is marked to move
			// back.
			if(ProductManager.added && checkWithPlate==true)
			{
				ProductManager.added=false;
				checkWithPlate=false;
				DestroySelected();
			}
			else
			{
				shouldMove = true;
			}
			// Slabs go back to their 0.9 resting scale in x and y, while z is kept.
			for (int i = 0; i < slab.Length; i++)
			{
				slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
			}
		}
	}
    /// <summary>
    /// A cooked or burnt main dish returns to itemPos with its saved scale. When it came from a
    /// frying pan, that pan is reset and a sound plays. Any other item gets its scale back and is
    /// destroyed.
    /// </summary>
    void resetSelected1()
	{
		if(selectedObject.name.Equals("ChickenSteak")||selectedObject.name.Equals("Chimichanga")||selectedObject.name.Equals("Quesadilla")||selectedObject.name.Equals("ChickenSteak_Burnt")||selectedObject.name.Equals("Chimichanga_Burnt")||selectedObject.name.Equals("Quesadilla_Burnt"))
		{
            if (selectedObject.transform.parent.GetComponent<FryingPanDetails>())
            {
				selectedObject.transform.parent.GetComponent<FryingPanDetails>().ResetAfterPuttingInWrongPlace();
				SoundManager.instance.PlaySFX(SoundState.SFX_MEX_COSTER);
			}
			selectedObject.transform.position=itemPos;
			selectedObject.transform.localScale =new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
            scaleX = 0;
			scaleY = 0;
            selectedObject = null;
            // Setting doScale again lets the per-frame update enlarge the next selected object.
            doScale = true;
		}
		else
		{
			selectedObject.transform.localScale =new Vector3(scaleX, scaleY, selectedObject.transform.localScale.z);
			Destroy(selectedObject);
            scaleX = 0;
            scaleY = 0;
            selectedObject = null;
            // Clearing the selection and setting doScale again prepares for the next drag.
            doScale = true;
			for (int i = 0; i < slab.Length; i++)
			{
				slab[i].transform.localScale = new Vector3(platesOrignalScale, platesOrignalScale, slab[i].transform.localScale.z);
			}
		}
	}

	#endregion
}
