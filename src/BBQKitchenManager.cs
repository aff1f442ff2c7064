/*
 * Sets up the barbecue kitchen scene from the player's unlocks and upgrade levels. Awake registers
 * the singleton and, when the game is in the in-game state, calls CheckForItemUnlocking with the
 * current level. That call swaps in sprites for each upgrade level and raises the Global unlock
 * flags. Start then runs StartGameplay, which reads those flags and the upgrade tables to switch
 * on slabs, trays, pans, dispensers, ingredient chunks and products, and to set product prices and
 * XP. Because Awake runs before Start, the unlock flags are always set before StartGameplay reads
 * them.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public partial class BBQKitchenManager : MonoBehaviour
{
	Transform customerScaledObj;

	Vector3 mousePositionPressed;

	public ScaleCustomers[] scaleCustomers;

	ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();

	Vector3 mousePositionMoved;

	Vector3 mousePositionMoved1;

	float scaleX;

	float scaleY;

	float maxScaledSizeOfDeliveryItem = 0.15f;

	Vector3 itemPos = new Vector3(0, 0, 0);

	float scaleOnDrag = 1.15f;

	Transform scaledPlatformPlate;

	float platesOrignalScale = 1;

	float scaleOffset = 20;

	float offsetY = 50;

	bool isRefillButtonPressed;

	public bool isItemSelected;

	bool doScale = true;

	bool moved;

	bool matched;

	bool canMatchWithCustomers;

	int porkChopTipAmount = 21;

	int porkChopCombinationTipAmount = 5;

	int sideTrayWith_1_TipAmount = 21;

	int sideTrayWith_2_TipAmount = 8;

	int sideTrayWith_3_TipAmount = 5;

	int sideTrayWith_4_TipAmount = 5;

	int rootBeerTipAmount = 8;

	int macNCheeseTipAmount = 21;

	int McRbTipAmount = 12;

	int cornDogTipAmount = 21;

	int CdGzTipAmount = 6;

	int moreThanOneItemOrderdTipAmount = 5;

	int merchandiseTipAmount = 10;

	Vector2 destinationPos = Vector2.zero;

	bool wrongDelivery = true;

	public BoxCollider KeyLimePieTray;

	public GameObject macNCheeseOven, macNCheeseAutoOven;

	public GameObject cornDogFryer;

	public GameObject[] cornDogFryerIdle;

	/// <summary>
	/// Static, so every instance shares this value and it stays set across scene loads until it is
	/// written again.
	/// </summary>
	public static bool startMacNCheeseOven;

	public static bool startCornDogFryer;

	public PotatoWedgesManager MacNCheeseManager, cornDogManager;

	private static BBQKitchenManager _instance;

	/// <summary>
	/// Returns the cached manager. If Awake has not run yet, the getter finds one with
	/// FindObjectOfType and caches it, so callers may use it during other objects' Awake.
	/// </summary>
	public static BBQKitchenManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<BBQKitchenManager>();
			}
			return _instance;
		}
	}

	public Transform targetPosForCollectable;

	public InputType inputType;

	public GameObject pauseBtn;

	public Text scoreDeduction;

	public Animator scoreDeductionAnimator;

	public GameObject resultScreen;

	public GameObject selectedObject;

	public GameObject itemSelected;

	public GameObject dustbin;

	public GameObject mainPlate;

	bool isObjScaled;

	public float[] deliveryItemOrignalScale;

	public RaycastHit hit1;

	/// <summary>
	/// Indexed by the plate appliance upgrade level. StartGameplay switches on every object in the
	/// chosen entry's obj array, so there must be one entry per plate level.
	/// </summary>
	public IngredientChunk[] plateChunk;

	public IngredientChunk[] trayChunk;

	public IngredientChunk[] porkChopChunk;

	public IngredientChunk[] mashedPotatoChunk;

	public IngredientChunk[] hushPuppiesChunk;

	public IngredientChunk[] GrilledCornChunk;

	public IngredientChunk[] grilledZucchiniChunk;

	public IngredientChunk[] bakedBeansChunk;

	public IngredientChunk[] breadChunk;

	public IngredientChunk[] lollipopChunk;

	public IngredientChunk[] mugsChunk;

	public IngredientChunk[] cottonCandyChunk;

	public IngredientChunk[] capsChunk;

	/// <summary>
	/// StartGameplay indexes slab and tray from 0 up to the unlocked capacity, so each array must
	/// be at least as long as the largest capacity in the upgrade table.
	/// </summary>
	public Transform[] slab, tray, macCheesePlate;

	public Transform[] cornDogPlate;

	public GameObject[] plateParticleObject;

	public ParticleSystem[] pastaReadyParticleObject;

	/// <summary>
	/// These lock arrays run parallel to slab and trayLock to tray. The same index is unlocked when
	/// its slot is shown.
	/// </summary>
	public GameObject[] slabLock, trayLock, macCheesePlateLock;

	public GameObject[] cornDogPlateLock;

	public Transform[] fryingPan;

	public GameObject[] fryingPanLock;

	public GameObject[] macCheeseRaw, cornDogRaw;

	public GameObject[] mashedPotato, bakedBeans, hushPuppies, bread, grilledCorn, grilledZuchhini, lollipop, mugs, cottonCandy, caps;

	public Sprite[] rootBeerDeliverySprite, keyLimePieDeliverySprite, lollipopDeliverySprite, cottonCandyDeliverySprite, mugDeliverySprite, capDeliverySprite;

	public GameObject refillSpecialItem;

	/// <summary>
	/// Each of these sprite arrays is indexed by an upgrade level, so each needs an entry for every
	/// level its upgrade can reach.
	/// </summary>
	public Sprite[] plateSprites, plateLeftSprites, plateStackSprites, traySprites;

	public Sprite[] porkChopsSpritesRaw, porkChopsSpritesCooked, porkChopsSpritesBurnt;
	public Sprite[] mashedPotatoSprites, hushPuppiesSprites, grilledCornSprites, grilledZucchiniSprites, grilledZucchiniSpritesForCornDog, macNCheeseSprites, breadSprites, bakedBeansSprites, cornDogSprites;

	void Awake ()
	{
		// Only the first manager assigned keeps the slot. A later Awake does not replace an
		// instance the getter already found.
		if (_instance == null)
		{
			_instance = this;
		}

		// The unlock check runs only in the in-game state. It sets the Global unlock flags that
		// StartGameplay tests, for example BBQGrilledCornUnlock before the corn chunk is enabled.
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			CheckForItemUnlocking(Global.levelNumber);
		}

		Global.isTapped = false;

		ChangeItemSpriteAccordingToUpgradeLevel();

	}

	void OnEnable ()
	{
		// Subscribes to the static MenuSystem.OnUpdate event. The matching removal in OnDisable
		// keeps the event from calling a disabled or destroyed manager.
		MenuSystem.OnUpdate += BBQKitchenManagerUpdate;
	}

	void OnDisable ()
	{
		MenuSystem.OnUpdate -= BBQKitchenManagerUpdate;
	}

	void Start ()
	{
		// The HUD is refreshed in every menu state, but the kitchen itself is only built when play
		// is active.
		PlayerExperience.SetHUDValue();
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
			StartGameplay();
	}

	void StartGameplay ()
	{
		PlayerExperience.CalculatePlayerExperience();

		// Appliance entry 1 drives the slabs. Its upgradeLevel picks a value from the capacity
		// array, and that value is the number of slabs opened. With upgradeLevel 1 and capacity
		// {2,3,4}, slabs 0 to 2 are shown and their locks hidden.
		int capacityIndex = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel;
		int capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].capacity[capacityIndex];

		for (int i = 0; i < capacity; i++)
		{
			slab[i].gameObject.SetActive(true);
			// Resets the slab tint to fully opaque white.
			slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
			slabLock[i].SetActive(false);
		}


		// Appliance entry 3 drives the trays and entry 0 the frying pans, using the same
		// level-then-capacity lookup as the slabs.
		capacityIndex = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
		capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[capacityIndex];

		for (int i = 0; i < capacity; i++)
		{
			tray[i].gameObject.SetActive(true);
			tray[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
			trayLock[i].SetActive(false);

		}

		capacityIndex = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel;
		capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].capacity[capacityIndex];
		for (int i = 0; i < capacity; i++)
		{
			fryingPan[i].gameObject.SetActive(true);
			fryingPanLock[i].gameObject.SetActive(false);
		}
		
		// Dispensers open only after the root beer flag is raised in CheckForItemUnlocking.
		// Appliance entry 4 sets how many are shown, and SetMainBeverageDispenser is called once
		// for each shown index.
		if(Global.BBQRootBeerUnlock!=0){
			capacityIndex = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;
			capacity = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].capacity[capacityIndex];
			for (int i = 0; i < capacity; i++)
			{
				BeverageManager.instance.colaDispencer[i].transform.parent.gameObject.SetActive (true);
				BeverageManager.instance.SetMainBeverageDispenser (i);
			}
		}

		// The plate upgrade level indexes plateChunk directly. Level 2, for example, switches on
		// everything in plateChunk[2].obj.
		int state = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel;

		for (int j = 0; j < plateChunk[state].obj.Length; j++)
		{
			plateChunk[state].obj[j].SetActive(true);
		}


		// This reads the same appliance entry 3 as the tray loop above, so capacity_tray equals
		// the tray count opened there.
		int capacityIndex_tray = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
		int capacity_tray = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[capacityIndex_tray];

		for (int j = 0; j < trayChunk[capacity_tray - 1].obj.Length; j++)
		{
			// The loop and the body both use trayChunk[capacity_tray - 1], so trayChunk needs an
			// entry for each tray capacity. With a capacity of 2 the chunk used is trayChunk[1].
			trayChunk[capacity_tray - 1].obj[j].SetActive(true);
		}

		// Each ingredient chunk is picked by that ingredient's upgrade level. Pork chop (entry 0),
		// mashed potato (1) and hush puppies (2) are always switched on. Corn (3), zucchini (5),
		// bread (7) and baked beans (8) wait for their unlock flags.
		for (int j = 0; j < porkChopChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj.Length; j++)
		{
			porkChopChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel].obj[j].SetActive(true);
		}

		for (int j = 0; j < mashedPotatoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj.Length; j++)
		{
			mashedPotatoChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel].obj[j].SetActive(true);
		}

		for (int j = 0; j < hushPuppiesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj.Length; j++)
		{
			hushPuppiesChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel].obj[j].SetActive(true);
		}

		if(Global.BBQGrilledCornUnlock!=0){
			for (int j = 0; j < GrilledCornChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj.Length; j++)
			{
				GrilledCornChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel].obj[j].SetActive(true);
			}
		}
		

		if(Global.BBQGrilledZucchiniUnlock!=0){
			for (int j = 0; j < grilledZucchiniChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj.Length; j++)
			{
				grilledZucchiniChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel].obj[j].SetActive(true);
			}
		}


		if(Global.BBQBreadUnlock!=0){
			for (int j = 0; j < breadChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel].obj.Length; j++)
			{
				breadChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel].obj[j].SetActive(true);
			}
		}

		if(Global.BBQBakedBeansUnlock!=0){
			for (int j = 0; j < bakedBeansChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel].obj.Length; j++)
			{
				bakedBeansChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel].obj[j].SetActive(true);
			}
		}

		

		// Cotton candy, product entry 3, has no unlock flag and is always activated.
		for (int j = 0; j < cottonCandyChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].obj.Length; j++)
		{
			cottonCandyChunk[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel].obj[j].SetActive(true);
		}
		// Only the ProductDetails on the object for the current level gets the price and XP. At
		// level 2, cottonCandy[2].price becomes price[2].
		int cTestIndex = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel;
		cottonCandy[cTestIndex].GetComponent<ProductDetails>().price = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].price[cTestIndex];
		cottonCandy[cTestIndex].GetComponent<ProductDetails>().XP = Products.bbqcottonCandyXP;

		// Lollipop (product 1), mugs (product 2) and caps (product 4) follow the cotton candy
		// pattern, but only once their unlock flags are nonzero.
		if (Global.BBQLollipopUnlock != 0) {
			for (int j = 0; j < lollipopChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [1].upgradeLevel].obj.Length; j++) {
				lollipopChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [1].upgradeLevel].obj [j].SetActive (true);
			}

			int lTestIndex = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [1].upgradeLevel;
			lollipop[lTestIndex].GetComponent<ProductDetails>().price = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].price[lTestIndex];
			lollipop[lTestIndex].GetComponent<ProductDetails>().XP = Products.bbqLollipopXP;
		}

		if (Global.BBQMugsUnlock != 0) {
			for (int j = 0; j < mugsChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].obj.Length; j++) {
				mugsChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel].obj [j].SetActive (true);
			}
			int mTestIndex = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [2].upgradeLevel;
			mugs[mTestIndex].GetComponent<ProductDetails>().price = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].price[mTestIndex];
			mugs[mTestIndex].GetComponent<ProductDetails>().XP = Products.bbqMugXP;
		}

		if (Global.BBQCapsUnlock != 0) {
			for (int j = 0; j < capsChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [4].upgradeLevel].obj.Length; j++) {
				capsChunk [UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [4].upgradeLevel].obj [j].SetActive (true);
			}
			int cTestIndex1 = UpgradeManager.productUpgradePerCity [Global.cityID].productUpgrade [4].upgradeLevel;
			caps[cTestIndex1].GetComponent<ProductDetails>().price = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].price[cTestIndex1];
			caps[cTestIndex1].GetComponent<ProductDetails>().XP = Products.bbqcapXP;
		}

		// Screen.height is an int, so the product is divided as integers before the result is
		// stored as a float. With height 1080, the tablet branch gives 7560/200 = 37 (37.8
		// truncated) and the phone branch gives 75.
		if (Global.isTablet)
		{
			offsetY = Screen.height * 7 / 200;
		}
		else
		{
			offsetY = (Screen.height * 7) / 100;
		}
	}

	/// <summary>
	/// Runs on each MenuSystem.OnUpdate tick. Once an object is selected, it clears doScale.
	/// Nothing shown here sets doScale back to true, so this happens only once after doScale's
	/// initial true.
	/// </summary>
	void BBQKitchenManagerUpdate ()
	{
		if (selectedObject != null)
		{
			if (doScale)
			{
				doScale = false;
			}
		}
	}
	public GameObject[] greenTeaForCheckMission;
	public GameObject[] dumplingForCheckMission;

	public void CheckForItemUnlocking (int levelNo)
	{
		// Every child of mainPlate gets the stack sprite for the current plate upgrade level.
		for (int i = 0; i < mainPlate.transform.childCount; i++)
		{
			mainPlate.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = plateStackSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
		}
		// The tray upgrade level picks the tray count, the tray sprite and a preparation time.
		// That time is stored in each tray item's ProductManager.productPrice.
		int trayUpgradeCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
		int trayCount = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].capacity[trayUpgradeCount];
		int trayTime = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].preprationTime[trayUpgradeCount];
		// The loop covers every tray, locked ones included, so hidden trays still carry the
		// current level's sprites.
		for (int i = 0; i < tray.Length; i++)
		{
			// Colliders are switched on for all trays only when more than one tray is unlocked.
			// With a count of 1, the collider state is left as set in the scene.
			if (trayCount > 1)
			{
				tray[i].GetComponent<BoxCollider>().enabled = true;
			}
			tray[i].GetComponent<SpriteRenderer>().sprite = traySprites[trayUpgradeCount];
			tray[i].Find("Item").GetComponent<SpriteRenderer>().sprite = traySprites[trayUpgradeCount];
			tray[i].Find("Item").GetComponent<ProductManager>().productPrice = trayTime;
			tray[i].Find("base").GetComponent<SpriteRenderer>().sprite = traySprites[trayUpgradeCount];
			tray[i].Find("base").GetChild(0).GetComponent<SpriteRenderer>().sprite = traySprites[trayUpgradeCount];
			// Trays past the unlocked count lose their Item. With trayCount 2, indices 0 and 1
			// keep it and index 2 onward hide it.
			if ((i + 1) > trayCount)
			{
				tray[i].Find("Item").gameObject.SetActive(false);
			}

			// Each child of a tray Item must carry IngredientDetails, because its ID is read
			// directly. ID 42 gets the mashed potato sprite, 49 baked beans, 43 hush puppies and
			// 48 bread, each at its ingredient's upgrade level. Other IDs are left as they are.
			for (int j = 0; j < tray[i].Find("Item").childCount; j++)
			{
				if (tray[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID == 42)
				{
					tray[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = mashedPotatoSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[1].upgradeLevel];
				}
				else if (tray[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID == 49)
				{
					tray[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = bakedBeansSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].upgradeLevel];
				}
				else if(tray[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID == 43)
				{
					tray[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = hushPuppiesSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2].upgradeLevel];
				}
				else if (tray[i].Find("Item").GetChild(j).GetComponent<IngredientDetails>().ID == 48)
				{
					tray[i].Find("Item").GetChild(j).GetComponent<SpriteRenderer>().sprite = breadSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel];
				}
			}
		}
		for (int i = 0; i < slab.Length; i++)
		{
			Transform platform = slab[i].Find("Item");
			int id = slab[i].GetComponent<PlateDetails>().ID;
			// Slabs whose PlateDetails ID is 0 or 2 use plateSprites. Every other ID uses
			// plateLeftSprites, both at the plate upgrade level.
			if(id == 0 || id == 2)
				platform.GetComponent<SpriteRenderer>().sprite = plateSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
			else
                platform.GetComponent<SpriteRenderer>().sprite = plateLeftSprites[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel];
			// Slab children are matched the same way: ID 48 gets bread, 41 cooked pork chop, 46
			// grilled zucchini and 44 grilled corn sprites. Every child needs IngredientDetails.
			for (int j = 0; j < platform.childCount; j++)
			{

				if (platform.GetChild(j).GetComponent<IngredientDetails>().ID == 48)
				{
					platform.GetChild(j).GetComponent<SpriteRenderer>().sprite = breadSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].upgradeLevel];
				}
				else if (platform.GetChild(j).GetComponent<IngredientDetails>().ID == 41)
				{
					platform.GetChild(j).GetComponent<SpriteRenderer>().sprite = porkChopsSpritesCooked[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[0].upgradeLevel];
                }
				else if(platform.GetChild(j).GetComponent<IngredientDetails>().ID == 46)
				{
					platform.GetChild(j).GetComponent<SpriteRenderer>().sprite = grilledZucchiniSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel];
				}
				else if(platform.GetChild(j).GetComponent<IngredientDetails>().ID == 44)
				{
					platform.GetChild(j).GetComponent<SpriteRenderer>().sprite = grilledCornSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].upgradeLevel];
				}
			}
		}
		// Each flag moves from 0 to 1 only once the level reaches that entry's unlockLevel, and it
		// is never cleared here. With an unlockLevel of 5, level 5 raises the flag and level 4
		// leaves it as it was. Ingredient entry 4 controls the root beer flag.
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[3].unlockLevel)
		{
			if(Global.BBQGrilledCornUnlock == 0)
			{
				Global.BBQGrilledCornUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].unlockLevel)
		{
			if (Global.BBQRootBeerUnlock == 0) {
				Global.BBQRootBeerUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].unlockLevel)
		{
			if(Global.BBQGrilledZucchiniUnlock == 0)
			{
				Global.BBQGrilledZucchiniUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].unlockLevel)
		{
			if (Global.BBQMacCheeseUnlock == 0)
			{
				Global.BBQMacCheeseUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[7].unlockLevel)
		{
			if (Global.BBQBreadUnlock == 0)
			{
				Global.BBQBreadUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[8].unlockLevel)
		{
			if (Global.BBQBakedBeansUnlock == 0)
			{
				Global.BBQBakedBeansUnlock = 1;
			}
		}	
		if (levelNo >= UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[9].unlockLevel)
		{
			if (Global.BBQCornDogUnlock == 0)
			{
				Global.BBQCornDogUnlock = 1;
			}
		}

		// The product flags work the same way. Entry 3 is skipped because cotton candy needs no
		// flag.
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[0].unlockLevel)
		{
			if (Global.BBQKeyLimePieUnlock == 0)
			{
				Global.BBQKeyLimePieUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[1].unlockLevel)
		{
			if (Global.BBQLollipopUnlock == 0)
			{
				Global.BBQLollipopUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[2].unlockLevel)
		{
			if (Global.BBQMugsUnlock == 0)
			{
				Global.BBQMugsUnlock = 1;
			}
		}
		if (levelNo >= UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[4].unlockLevel)
		{
			if (Global.BBQCapsUnlock == 0)
			{
				Global.BBQCapsUnlock = 1;
			}
		}




		// The key lime pie tray can be clicked only when the item is unlocked and
		// BBQKeyLimePieCount is above zero. Otherwise its collider is turned off.
		if (Global.BBQKeyLimePieUnlock != 0)
		{
			if (Global.BBQKeyLimePieCount > 0)
			{
				KeyLimePieTray.enabled = true;
			}
            else
			{
				KeyLimePieTray.enabled = false;
            }
		}
		else
		{
			KeyLimePieTray.enabled = false;
		}
		// The mac and cheese oven level comes from appliance entry 5. When the auto oven is
		// enabled, only macNCheeseAutoOven is shown and the grill setup below is skipped.
		if (Global.BBQMacCheeseUnlock != 0)
		{
			int currentMacNCheeseOvenCapicityLevel = 0;
			currentMacNCheeseOvenCapicityLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;

			if (Global.isAutoOvenEnabledForBBQ)
			{
				macNCheeseAutoOven.SetActive(true);
			}
			else
			{
				macNCheeseOven.SetActive(true);

				// Levels 0 and 1 show Greel_2 only, level 2 adds Greel_1, and level 3 shows all
				// three. Any other level shows none of them.
				switch (currentMacNCheeseOvenCapicityLevel)
				{
					case 0:
					case 1:
						macNCheeseOven.transform.Find("Greel_2").gameObject.SetActive(true);
						break;
					case 2:
						macNCheeseOven.transform.Find("Greel_1").gameObject.SetActive(true);
						macNCheeseOven.transform.Find("Greel_2").gameObject.SetActive(true);
						break;
					case 3:
						macNCheeseOven.transform.Find("Greel_0").gameObject.SetActive(true);
						macNCheeseOven.transform.Find("Greel_1").gameObject.SetActive(true);
						macNCheeseOven.transform.Find("Greel_2").gameObject.SetActive(true);
						break;
				}
			}
			// Every mac and cheese plate starts hidden with its renderer off and its tint set to
			// white at alpha 225. Its sprite is chosen by ingredient entry 6's level, and its
			// hidden child 0 gets the root beer delivery sprite for entry 4's level.
			for (int i = 0; i < macCheesePlate.Length; i++)
			{
				macCheesePlate[i].parent.gameObject.SetActive(false);
				macCheesePlate[i].gameObject.SetActive(false);
				macCheesePlate[i].GetComponent<SpriteRenderer>().enabled = false;
				macCheesePlate[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 225);
				macCheesePlate[i].GetComponent<SpriteRenderer>().sprite = macNCheeseSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[6].upgradeLevel];
				macCheesePlate[i].transform.GetChild(0).gameObject.SetActive(false);
				macCheesePlate[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = rootBeerDeliverySprite[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[4].upgradeLevel];
			}
		}

		if (Global.BBQCornDogUnlock != 0)
		{
			int currentCornDogFryerCapicityLevel = 0;
			currentCornDogFryerCapicityLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6].upgradeLevel;
			// Appliance entry 6 sets how many fryer idle objects are shown, so cornDogFryerIdle
			// must have at least that many entries.
			int noOfFryer = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[6].capacity[currentCornDogFryerCapicityLevel];
			cornDogFryer.SetActive(true);
			for (int i = 0; i < noOfFryer; i++)
			{
				cornDogFryerIdle[i].SetActive(true);
			}
			// Corn dog plates are reset the same way at full opacity. Their sprite comes from
			// ingredient entry 9, and child 0 gets the corn-dog zucchini sprite for entry 5's
			// level.
			for (int i = 0; i < cornDogPlate.Length; i++)
			{
				cornDogPlate[i].parent.gameObject.SetActive(false);
				cornDogPlate[i].gameObject.SetActive(false);
				cornDogPlate[i].GetComponent<SpriteRenderer>().enabled = false;
				cornDogPlate[i].GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
				cornDogPlate[i].GetComponent<SpriteRenderer>().sprite = cornDogSprites[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[9].upgradeLevel];
				cornDogPlate[i].transform.GetChild(0).gameObject.SetActive(false);
				cornDogPlate[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = grilledZucchiniSpritesForCornDog[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[5].upgradeLevel];
			}
		}

	}

	[HideInInspector]
	bool playPlatePutDownSound;

	[HideInInspector]
	bool checkWithPlate;

	public bool shouldMove;

	public bool dontCheckForAppetizer;

	bool shouldPlaySFX;
}
