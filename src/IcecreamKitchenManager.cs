using UnityEngine;

/// <summary>
/// The ice cream city's kitchen (city 9). An ice cream is made in a slot of the ice cream maker: a cup from
/// the stack or a candy floss cone from the candy floss maker is put on the slot, the slot's nozzle pours its
/// flavour (started and stopped by its button), and a topping is dragged on; it is served from the slot or kept in
/// the fridge. Smoothies come from the dispensers (BeverageManager), cake pops from the tray (SpecialItem2). Also
/// the sprites its screens swap by upgrade level (loaded by name from the city's atlas), the candy floss maker's
/// start flag, and the level hooks the game states call.
/// </summary>
public partial class IcecreamKitchenManager : MonoBehaviour
{
	public static IcecreamKitchenManager instance;

	public static float[] increaseWaitingTime = { 0f, 10f, 15f };
	/// <summary>
	/// The flavour each maker slot pours, by slot: lavender, raspberry, caramel, matcha (ingredient ids).
	/// </summary>
	public static int[] icecreamFlavourID = { 67, 69, 71, 73 };

	/// <summary>
	/// Set to make the candy floss maker start its next batch.
	/// </summary>
	public static bool startCandyFlossMaker;

	public static string flossOnConeSpriteName;
	public static string candyFlossmakerAutocookerName;
	public static string[] candyFlossMakerSpriteName;
	public static string[] candyFlossConeSpriteName;
	public static string[] IcecreamMakerTwoUnlockUpgradeSpriteName;
	public static string[] IcecreamMakerThreeUnlockUpgradeSpriteName;
	public static string[] IcecreamMakerFourUnlockUpgradeSpriteName;
	public static string[] overflowIcecreamSpriteName;
	public static string[] lavenderIcecreamSpriteName;
	public static string[] raspberryIcecreamSpriteName;
	public static string[] matchaIcecreamSpriteName;
	public static string[] caramelIcecreamSpriteName;
	public static string[] sourPatchSpriteName;
	public static string[] toffeePopcornSpriteName;
	public static string[] waferCigarSpriteName;
	public static string[] crystalizedFlowerSpriteName;
	public static string[] chocotaleCandySpriteName;
	public static string[] spearmintSmoothieSpriteName;
	public static string[] forestBerrySmoothieSpriteName;
	public static string[] roseSmoothieSpriteName;
	public static string[] cakepopDeliverySpriteName;
	public static string[] smoothiDispneserName;

	public Sprite flossOnConeSprite;
	public Sprite candyFlossmakerAutocooker;
	public Sprite[] candyFlossMakerSprite;
	public Sprite[] candyFlossConeSprite;
	public Sprite[] IcecreamMakerTwoUnlockUpgradeSprite;
	public Sprite[] IcecreamMakerThreeUnlockUpgradeSprite;
	public Sprite[] IcecreamMakerFourUnlockUpgradeSprite;
	public Sprite[] overflowIcecreamSprites;
	public Sprite[] lavenderIcecreamSprite;
	public Sprite[] raspberryIcecreamSprite;
	public Sprite[] matchaIcecreamSprite;
	public Sprite[] caramelIcecreamSprite;
	public Sprite[] sourPatchSprite;
	public Sprite[] toffeePopcornSprite;
	public Sprite[] waferCigarSprite;
	public Sprite[] crystalizedFlowerSprite;
	public Sprite[] chocotaleCandySprite;
	public Sprite[] spearmintSmoothieSprite;
	public Sprite[] forestBerrySmoothieSprite;
	public Sprite[] roseSmoothieSprite;
	public Sprite[] cakepopDeliverySprite;
	public Sprite[] smoothiDispneser;

	public GameObject dustbin;
	/// <summary>
	/// The ice cream makers' and candy floss maker's looping sounds.
	/// </summary>
	public AudioSource[] icecreamAudio;

	public InputType inputType;
	public GameObject resultScreen;
	public Transform targetPosForCollectable;
	public ScaleCustomers[] scaleCustomers;
	public float[] deliveryItemOrignalScale;

	/// <summary>
	/// The copy the player drags, and the item it was taken from (hidden meanwhile).
	/// </summary>
	public GameObject selectedObject;
	public GameObject itemSelected;
	public bool isItemSelected;
	private float scaleX, scaleY;
	private bool doScale = true, wrongDelivery = true, matched;
	private float offsetY = 50f;

	/// <summary>
	/// The ice cream maker, showing two, three or four flavours at its upgrade level (appliance 0, whose
	/// preparation time is a pour's).
	/// </summary>
	public SpriteRenderer icecreamMaker;
	/// <summary>
	/// The maker's slots, one under each flavour's nozzle (icecreamFlavourID): a cup or cone is put on the slot
	/// (PlateDetails, isEmpty until then); child 0 "Item" is the ice cream (ProductManager), whose children are its
	/// layers: one per ingredient (IngredientDetails), "Cup" and "Overflow".
	/// </summary>
	public Transform[] icecreamSlot;
	/// <summary>
	/// Each slot's button, tapped to start and to stop its nozzle.
	/// </summary>
	public GameObject[] icecreamMakerButton;
	/// <summary>
	/// The stack the cups are taken from.
	/// </summary>
	public GameObject cupStack;
	/// <summary>
	/// The toppings, one object per upgrade level with its IngredientDetails (only the current level's shows, once
	/// unlocked), dragged onto an ice cream.
	/// </summary>
	public GameObject[] sourPatchChunk;
	public GameObject[] toffeePopcornChunk;
	public GameObject[] waferCigarChunk;
	public GameObject[] chocolateCandyChunk;
	public GameObject[] crystalizedFlowerChunk;
	/// <summary>
	/// The lock shown over each ingredient still locked, by its place in the city's ingredient table (its id less 66).
	/// </summary>
	public GameObject[] ingredientlockobj;
	/// <summary>
	/// The fridge (appliance 2, once unlocked) and its slots (as many as its capacity), built like the maker's:
	/// finished ice creams are kept there.
	/// </summary>
	public GameObject fridge;
	public Transform[] fridgeSlot;
	/// <summary>
	/// Shown when the cake pops have run out.
	/// </summary>
	public GameObject refillSpecialItem;

	private bool[] isIcecreamPouring = new bool[4];
	private float[] icecreamPouringTime = new float[4];

	void Awake()
	{
		instance = this;
		// The level's items are unlocked before Start sets the kitchen up with them.
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			CheckForItemUnlocking(Global.levelNumber);
		}
		Global.isTapped = false;
	}

	void Start()
	{
		PlayerExperience.SetHUDValue();
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			StartGameplay();
		}
	}

	/// <summary>
	/// The makers pour and a picked item grows on MenuSystem's update, while this object is enabled.
	/// </summary>
	private void OnEnable()
	{
		MenuSystem.OnUpdate += IcecreamKitchenManagerUpdate;
	}

	private void OnDisable()
	{
		MenuSystem.OnUpdate -= IcecreamKitchenManagerUpdate;
	}

	private void IcecreamKitchenManagerUpdate()
	{
		// The dragged copy of a cone, cup, topping, smoothie or cake pop grows once as it is picked up; an ice cream
		// keeps its size.
		if (selectedObject != null && doScale)
		{
			doScale = false;
			if (!selectedObject.name.Equals("Item") && !selectedObject.name.Equals("Item(Clone)"))
			{
				selectedObject.transform.localScale = new Vector3(selectedObject.transform.localScale.x * 1.75f, selectedObject.transform.localScale.y * 1.75f, selectedObject.transform.localScale.z);
			}
		}
		PourIcecream();
	}

	public void EnableDustBinCollider()
	{
		dustbin.GetComponent<BoxCollider>().enabled = true;
	}

	public void DisableDustBinCollider()
	{
		dustbin.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Stops the makers' sounds when the level ends.
	/// </summary>
	public void ResetIcecreamAudio()
	{
		for (int i = 0; i < icecreamAudio.Length; i++)
		{
			icecreamAudio[i].Stop();
		}
	}

	/// <summary>
	/// Clears the level: the ice creams on the maker and in the fridge, the item being carried; customers leave
	/// and their orders are dropped.
	/// </summary>
	public void ResetProgress()
	{
		startCandyFlossMaker = false;
		for (int i = 0; i < icecreamSlot.Length; i++)
		{
			EmptyIcecreamSlot(icecreamSlot[i]);
		}
		for (int i = 0; i < fridgeSlot.Length; i++)
		{
			EmptyIcecreamSlot(fridgeSlot[i]);
		}
		KitchenShared.ClearSelection(ref isItemSelected, ref itemSelected, ref selectedObject, ref scaleX, ref scaleY, ref doScale);
		KitchenShared.HideCustomers();
	}

	/// <summary>
	/// Unlocks the city's items up to this level (flavours, toppings, smoothies, fridge, cake pops), each once, by
	/// the game's own rules for the ice cream city.
	/// </summary>
	public void CheckForItemUnlocking(int levelNo)
	{
		CustSupport.CheckForItemUnlockingIcecream(Global.cityID, levelNo);
	}

	void ResetCustomerOrderScale()
	{
		KitchenShared.ResetCustomerOrderScale(deliveryItemOrignalScale);
	}

	private void CheckAllCoinsCollected()
	{
		KitchenShared.CheckAllCoinsCollected(this);
	}
}
