/*
 * Sets up and runs a waffle kitchen scene as a single shared manager. Awake registers the
 * instance, checks for unlocks when the menu system is in the in-game state, and refreshes item
 * sprites. Start then calls StartGameplay, which turns on slabs, dispensers and ingredient objects
 * based on the current city's upgrade levels and unlock flags. While the component is enabled,
 * WaffleKitchenManagerUpdate runs on each MenuSystem.OnUpdate tick. It enlarges a newly selected
 * object once, and when nothing is selected it tweens raised storage lids back down.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class WaffleKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Delivery item scaling helper, created with the manager so it is never null.
	/// </summary>
	private ScaledDeliveryItems scaledObj = new ScaledDeliveryItems();

	private Transform customerScaledObj;

	private int merchandiseTipAmount = 10;

	public ScaleCustomers[] scaleCustomers;

	private Transform scaledPlatformPlate;

	/// <summary>
	/// Largest scale a delivery item may reach.
	/// </summary>
	private float maxScaledSizeOfDeliveryItem = 0.15f;

	private bool isRefillButtonPressed;

	private Vector3 itemPos = new Vector3(0f, 0f, 0f);

	private float scaleOnDrag = 1.15f;

	private float platesOrignalScale = 1f;

	private float scaleOffset = 20f;

	/// <summary>
	/// StartGameplay replaces this default with a share of the screen height (see there).
	/// </summary>
	private float offsetY = 50f;

	/// <summary>
	/// Lets the update resize the selected object only once. The update clears it after one resize,
	/// so the multiplied scale cannot compound on later frames until something sets it true again.
	/// </summary>
	private bool doScale = true;

	/// <summary>
	/// Target Y for a storage container top.
	/// </summary>
	private float storageContainerTopYTargetPos = 1f;

	private bool wrongDelivery = true;

	/// <summary>
	/// -1 means no plate has been recorded yet.
	/// </summary>
	private int previousPlateID = -1;

	private Vector2 destinationPos = Vector2.zero;

	/// <summary>
	/// Backing field for the instance property. Awake sets it, or the property fills it lazily.
	/// </summary>
	private static WaffleKitchenManager _instance;

	/// <summary>
	/// -1 means no coin index is set yet.
	/// </summary>
	private int coinIndex = -1;

	public Transform targetPosForCollectable;

	public InputType inputType;

	public GameObject pauseBtn;

	public Text scoreDeduction;

	public Animator scoreDeductionAnimator;

	public GameObject resultScreen;

	public GameObject selectedObject;

	public GameObject itemSelected;

	public GameObject dustbin;

	private bool shouldPlaySFX;

	public float[] deliveryItemOrignalScale;

	public IngredientChunk[] plateChunk;

	public IngredientChunk[] vanilaMilkShakeChunk;

	public IngredientChunk[] cholateMilkShakeChunk;

	public static bool startWafflemaker;

	public Transform[] slab;

	public Vector2[] storageItemScale;

	public GameObject[] plateParticleObject;

	public ParticleSystem[] pastaReadyParticleObject;

	public GameObject[] slabLock;

	public GameObject WaffleSlab;

	private GameObject previousSelectedObject;

	public SpriteRenderer foodWarmerSpriteRendrer;

	public GameObject[] vanilaMilkShake;

	public GameObject[] chocolateMilkShake;

	public Sprite[] redVelvetChocolateDeliverySprite;

	public Sprite[] cupCakeDeliverySprite;

	public Sprite wafflegalassShade;

	public Sprite wafflecupcakeShadow;

	public Sprite[] vanilaDeliverySprite;

	public Sprite[] chocolateDeliverySprite;

	public GameObject refillSpecialItem;

	public Sprite[] plateSprites;

	public GameObject[] strawberry;

	public PizzaJalapenoChunk[] strawberryChunk;

	public Sprite[] strawberrySprite;

	public Sprite[] strawberryOverPlateSprite;

	public GameObject[] banana;

	public PizzaJalapenoChunk[] bananaChunk;

	public Sprite[] bananaSprite;

	public Sprite[] bananaOverPlateSprite;

	public GameObject[] blackberry;

	public PizzaJalapenoChunk[] blackberryChunk;

	public Sprite[] blackberrySprite;

	public Sprite[] blackberryOverPlateSprite;

	public GameObject[] icecream;

	public PizzaJalapenoChunk[] icecreamChunk;

	public Sprite[] icecreamSprite;

	public Sprite[] icecreamPickerSprite;

	public GameObject[] icecreamPickerOn_icecream;

	public GameObject[] strawberrySyrup;

	public PizzaJalapenoChunk[] strawberrySyrupChunk;

	public Sprite[] strawberrySyrupSpriteOnWaffle;

	public Sprite[] strawberrySyrupSpriteOnIcecream;

	public Sprite[] strawberrySyrupPickerSprite;

	public GameObject[] strawberrySyrupPickerOn_Syrup;

	public GameObject[] blueberrySyrup;

	public PizzaJalapenoChunk[] blueberrySyrupChunk;

	public Sprite[] blueberrySyrupSpriteOnWaffle;

	public Sprite[] blueberrySyrupSpriteOnIcecream;

	public Sprite[] blueberrySyrupPickerSprite;

	public GameObject[] blueberrySyrupPickerOn_Syrup;

	public GameObject[] chocolateSyrup;

	public PizzaJalapenoChunk[] chocolateSyrupChunk;

	public Sprite[] chocolateSyrupSpriteOnWaffle;

	public Sprite[] chocolateSyrupSpriteOniceceam;

	public Sprite[] chocolateSyrupPickerSprite;

	public GameObject[] chocolateSyrupPickerOn_Syrup;

	public GameObject[] mappleSyrup;

	public PizzaJalapenoChunk[] mappleSyrupChunk;

	public Sprite[] mappleSyrupSpriteOnWaffle;

	public Sprite[] mappleSyrupSpriteOnIcecream;

	public Sprite[] mappleSyrupPickerSprite;

	public GameObject[] mappleSyrupPickerOn_Syrup;

	public GameObject[] storageContainerBase;

	public GameObject[] storageContainerTop;

	public GameObject[] StorageItems;

	public Sprite[] storageBaseSprite;

	public Sprite[] storageTopSprite;

	public GameObject[] StorageCookedingridients;

	public GameObject[] StorageLock;

	private Vector3 mousePositionPressed;

	private Vector3 mousePositionMoved;

	private Vector3 mousePositionMoved1;

	private float scaleX;

	private float scaleY;

	public bool isItemSelected;

	private bool moved;

	private bool matched;

	private bool canMatchWithCustomers;

	/// <summary>
	/// Threshold and target Y for the storage lids in the update. The update compares it with a
	/// lid's world Y but tweens the lid's local Y toward it.
	/// </summary>
	public float storageContainerTopYPos;

	public RaycastHit hit1;

	public bool shouldMove;

	private bool playPlatePutDownSound;

	private bool checkWithPlate;

	private GameObject storageIngridient;

	private float coinPickStartTime;

	public static WaffleKitchenManager instance
	{
		// On first access before Awake has run, the getter searches the scene and caches the first
		// WaffleKitchenManager found. After that it returns the cached one.
		get
		{
			if (_instance == null)
			{
				_instance = UnityEngine.Object.FindObjectOfType<WaffleKitchenManager>();
			}
			return _instance;
		}
	}

	private void Awake()
	{
		// Only the first manager registers itself. A later one keeps the existing instance.
		if (_instance == null)
		{
			_instance = this;
		}
		// Unlock checks run only in the in-game menu state, keyed by the current level number.
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			CheckForItemUnlocking(Global.levelNumber);
		}
		Global.isTapped = false;
		// Sprites are refreshed here in Awake and again near the end of StartGameplay.
		ChangeItemSpriteAccordingToUpgradeLevel();
	}

	private void Start()
	{
		PlayerExperience.SetHUDValue();
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			StartGameplay();
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the update tied to the enabled state.
	/// Without the removal, the static event would keep calling a disabled or destroyed manager.
	/// </summary>
	private void OnEnable()
	{
		MenuSystem.OnUpdate += WaffleKitchenManagerUpdate;
	}

	private void OnDisable()
	{
		MenuSystem.OnUpdate -= WaffleKitchenManagerUpdate;
	}

	private void StartGameplay()
	{
		PlayerExperience.CalculatePlayerExperience();
		// Slot 3 of the city's appliance upgrades sets how many slabs to enable. For example,
		// capacity {2,3,4} at upgrade level 1 gives 3, which enables slabs 0–2. The slab and
		// slabLock arrays need at least that many entries.
		ApplianceUpgrade slabUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3];
		int slabCount = slabUpgrade.capacity[slabUpgrade.upgradeLevel];
		for (int i = 0; i < slabCount; i++)
		{
			slab[i].gameObject.SetActive(value: true);
			// Clears any tint by setting the colour to opaque white, and hides the slab's lock.
			slab[i].gameObject.GetComponent<SpriteRenderer>().color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
			slabLock[i].SetActive(value: false);
		}
		// Slot 0 sets how many dispensers to show. Each one's parent object is enabled before the
		// beverage manager sets it up as a main dispenser.
		ApplianceUpgrade dispenserUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
		int dispenserCount = dispenserUpgrade.capacity[dispenserUpgrade.upgradeLevel];
		for (int j = 0; j < dispenserCount; j++)
		{
			BeverageManager.instance.colaDispencer[j].transform.parent.gameObject.SetActive(value: true);
			BeverageManager.instance.SetMainBeverageDispenser(j);
		}
		// Slot 2's upgrade level selects which plate chunk set is active. Every object in that
		// set's obj array is enabled.
		for (int k = 0; k < plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel].obj.Length; k++)
		{
			plateChunk[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2].upgradeLevel].obj[k].SetActive(value: true);
		}
		// Each ingredient follows the same pattern. If its unlock flag is nonzero, enable every
		// object in the chunk set for that ingredient's current upgrade level. Banana and
		// chocolate syrup have no flag check, so they are always enabled.
		if (Global.StrawberryUnlock != 0)
		{
			for (int l = 0; l < strawberryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel].obj.Length; l++)
			{
				strawberryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Ice_Cream].upgradeLevel].obj[l].SetActive(value: true);
			}
		}
		if (Global.BlackberryUnlock != 0)
		{
			for (int m = 0; m < blackberryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel].obj.Length; m++)
			{
				blackberryChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.BlackBerry_IceCream].upgradeLevel].obj[m].SetActive(value: true);
			}
		}
		for (int n = 0; n < bananaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel].obj.Length; n++)
		{
			bananaChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Banana_Icecream].upgradeLevel].obj[n].SetActive(value: true);
		}
		if (Global.IceCreanUnlock != 0)
		{
			for (int i = 0; i < icecreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel].obj.Length; i++)
			{
				icecreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel].obj[i].SetActive(value: true);
			}
		}
		for (int i = 0; i < chocolateSyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].obj.Length; i++)
		{
			chocolateSyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].obj[i].SetActive(value: true);
		}
		// The chocolate syrup picker for the current level is enabled with no unlock check.
		chocolateSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Chocolate_Syrup_Bottle].upgradeLevel].SetActive(value: true);
		if (Global.WaffleMapleSyrupUnlock != 0)
		{
			for (int i = 0; i < mappleSyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].obj.Length; i++)
			{
				mappleSyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].obj[i].SetActive(value: true);
			}
			// Each unlocked syrup also enables the picker object matching the same upgrade level
			// as its chunk set.
			mappleSyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Maple_Syrup_Bottle].upgradeLevel].SetActive(value: true);
		}
		if (Global.WaffleStrawberrySyrupUnlock != 0)
		{
			for (int i = 0; i < strawberrySyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].obj.Length; i++)
			{
				strawberrySyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].obj[i].SetActive(value: true);
			}
			strawberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Strawberry_Syrup_Bottle].upgradeLevel].SetActive(value: true);
		}
		if (Global.WaffleBlueBerrySyrupUnlock != 0)
		{
			for (int i = 0; i < blueberrySyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].obj.Length; i++)
			{
				blueberrySyrupChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].obj[i].SetActive(value: true);
			}
			blueberrySyrupPickerOn_Syrup[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Blueberry_Syrup_Bottle].upgradeLevel].SetActive(value: true);
		}
		// Enables the ice cream chunk set and the ice cream picker for the same upgrade level.
		if (Global.IceCreanUnlock != 0)
		{
			for (int i = 0; i < icecreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel].obj.Length; i++)
			{
				icecreamChunk[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel].obj[i].SetActive(value: true);
			}
			icecreamPickerOn_icecream[UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[(int)IngredientsUpgrade.Icecream].upgradeLevel].SetActive(value: true);
		}
		// Integer arithmetic on screen height, truncated. At 1080 pixels, a tablet gets 1080*7/200
		// = 37 (3.5%) and a phone gets 1080*7/100 = 75 (7%).
		if (Global.isTablet)
		{
			offsetY = Screen.height * 7 / 200;
		}
		else
		{
			offsetY = Screen.height * 7 / 100;
		}
		ChangeItemSpriteAccordingToUpgradeLevel();
		ApplianceUpgrade plateUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
		int upgradeLevel = plateUpgrade.upgradeLevel;
		_ = plateUpgrade.capacity[upgradeLevel];
		// When no cupcakes are left, the refill item is shown and sizing is recomputed. The
		// special item's first shadow is hidden and its collider turned off, so it can no longer
		// be picked up.
		if (Global.CupCakeCount <= 0)
		{
			if (!refillSpecialItem.activeSelf)
			{
				refillSpecialItem.SetActive(value: true);
			}
			InGameState.instance.ComputeSize();
			SpecialItem2.instance.shadowObj[0].SetActive(value: false);
			SpecialItem2.instance.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Runs once per MenuSystem.OnUpdate tick while the component is enabled. The first part
	/// handles selection scaling. The second part handles lid reset.
	/// </summary>
	private void WaffleKitchenManagerUpdate()
	{
		if (selectedObject != null && doScale)
		{
			doScale = false;
			// Multiplier for objects that fall to the last branch below.
			float pickedUpScaleFactor = 1.75f;
			string selectedName = selectedObject.name;
			Transform selectedTransform = selectedObject.transform;
			// Checks are made in order, so the first matching name wins. A name containing both
			// "Slab" and "Waffle" gets the fixed 0.9 slab scale.
			if (selectedName.Contains("Slab"))
			{
				selectedTransform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
			else if (selectedName.Contains("Syrup_") || selectedName.Contains("Banana_") || selectedName.Contains("StrawBerry_") || selectedName.Contains("Blackberry_"))
			{
				// Syrup and fruit objects keep their current scale, because the vector is rebuilt
				// from the same values.
				selectedTransform.localScale = new Vector3(selectedTransform.localScale.x, selectedTransform.localScale.y, selectedTransform.localScale.z);
			}
			else if (!selectedName.Equals("Item") && !selectedName.Equals("Item(Clone)") && !selectedName.Contains("SpecialItem2"))
			{
				if (selectedName.Contains("Main Beverage"))
				{
					// Beverage objects get a fixed scale rather than a multiplied one, so repeated
					// picks give the same size.
					selectedTransform.localScale = new Vector3(0.9f, 0.9f, 1f);
				}
				else if (selectedName.Contains("Waffle"))
				{
					selectedTransform.localScale = new Vector3(selectedTransform.localScale.x, selectedTransform.localScale.y, selectedTransform.localScale.z);
				}
				else
				{
					// Other objects grow by 1.75 on X and Y while Z stays the same. For example,
					// 0.4 becomes 0.7. This is why doScale must stop a second pass.
					selectedTransform.localScale = new Vector3(selectedTransform.localScale.x * pickedUpScaleFactor, selectedTransform.localScale.y * pickedUpScaleFactor, selectedTransform.localScale.z);
				}
			}
		}
		// With nothing selected, each active lid whose world Y is above the threshold is tweened
		// down to it over 0.2 seconds. Its sorting order is set to 13. The check repeats every
		// frame, so a new tween starts each frame until the lid's Y is no longer above the
		// threshold.
		if (selectedObject == null)
		{
			for (int i = 0; i < storageContainerTop.Length; i++)
			{
				if (storageContainerTop[i].transform.position.y > storageContainerTopYPos && storageContainerTop[i].activeSelf)
				{
					storageContainerTop[i].transform.DOLocalMoveY(storageContainerTopYPos, 0.2f);
					storageContainerTop[i].GetComponent<SpriteRenderer>().sortingOrder = 13;
				}
			}
		}
	}
}
