using UnityEngine;

// Small holders and id lists shared by the city kitchens.

#region Inspector holders
/// <summary>
/// A customer figure and the scale it had before its order was scaled up.
/// </summary>
[System.Serializable]
public class ScaleCustomers
{
	public Transform customerobj;
	public float originalScaleX;
	public float originalScaleY;
}

/// <summary>
/// Pan sprites of one upgrade level: raw, cooked and burnt, with their names.
/// </summary>
[System.Serializable]
public class FryingPanIngredientsCombinations
{
	public Sprite[] sprite;
	public string[] spriteName;
}

[System.Serializable]
public class ColaSprites
{
	public Sprite[] sprites;
	public string[] spriteName;
}

[System.Serializable]
public class SandwichCheeseChunk
{
	public GameObject[] obj;
}

[System.Serializable]
public class SandwichLettuceChunk
{
	public GameObject[] obj;
}

[System.Serializable]
public class PastaBasilChunk
{
	public GameObject[] obj;
}

[System.Serializable]
public class IngredientChunk1
{
	public GameObject[] obj;
}

[System.Serializable]
public class ProductSprite
{
	public Sprite[] sprite;
}

[System.Serializable]
public class MainDishDeliverySprite
{
	public Sprite[] sprite;
}

[System.Serializable]
public class ItemPosition
{
	public Transform[] position;
}
#endregion

#region Unlocks
/// <summary>
/// Counts a city's items (ingredients, products, appliances) unlocked by a level, each once: the
/// highest level already counted is kept per city in PlayerPrefs.
/// </summary>
public static class KitchenUnlocks
{
	public static int CountNewUnlocks(int levelNo)
	{
		string key = "itemsUnlockedUpToLevel" + Global.cityID;
		int counted = PlayerPrefs.GetInt(key, 0);
		if (levelNo <= counted)
		{
			return 0;
		}
		int count = 0;
		foreach (IngredientUpgrade iu in UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade)
		{
			if (iu.unlockLevel > counted && iu.unlockLevel <= levelNo) count++;
		}
		foreach (ProductUpgrade pu in UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade)
		{
			if (pu.unlockLevel > counted && pu.unlockLevel <= levelNo) count++;
		}
		foreach (ApplianceUpgrade au in UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade)
		{
			if (au.unlockLevel > counted && au.unlockLevel <= levelNo) count++;
		}
		PlayerPrefs.SetInt(key, levelNo);
		return count;
	}
}
#endregion

#region Ids
/// <summary>
/// How the player moves items: tap the item then its target, or drag it there.
/// </summary>
public enum InputType
{
	SelectAndPut,
	DragAndDrop
}

/// <summary>
/// Cities by their old (prototype) names, as Global.cityID.
/// </summary>
public enum CityID
{
	CafeEatery = 0,
	L1_CoffeeLand = 0,
	Hotdog = 1,
	L2_Pizzaland = 1,
	IceCream = 2,
	Taco = 4,
	L5_Deli = 4,
	FarmMarket = 5,
	BBQStreet = 6,
	Market = 7,
	Beach = 3,
	Tapas = 13,
	Space = 14
}

public enum CityName
{
	IceCreamCity = 9
}

/// <summary>
/// Quest locations (CustomQuestManager.specificQuestLocation), as city ids.
/// </summary>
public enum CityCategory
{
	Asian = 5
}

public enum e_Location
{
	IndianFood = 4
}

/// <summary>
/// The appetizer appliance of each city, as its index in the city's appliance table.
/// </summary>
public enum ApplianceID
{
	Oven = 3,
	Fryer = 3,
	Deeper = 4,
	MTriller = 4,
	DogFryer = 4,
	CroquetteFryer = 10
}

/// <summary>
/// Asian street appliances, as indexes in its appliance table.
/// </summary>
public enum ApplianceType
{
	Slab,
	FishTofuPan,
	TofuFuriPan,
	SteakPan,
	Plate,
	Beverage
}

public enum ApplianceUpgrades
{
	WafflePlateDome = 3
}

public enum Apliances
{
	BubbleTea_Platform,
	BubbleTea_TableTop,
	BubbleTea_bobaSteamer
}

/// <summary>
/// Product ids of the appetizers made by PotatoWedgesManager (the ids their customers order: the pizza street's chicken
/// wings 24, the Asian dumpling 214, the Tex-Mex corn 64, the space kebab 648).
/// </summary>
public enum ProductListID
{
	frenchFries = 24,
	corn = 64,
	space_spaceKabab = 648,
	breakfast_pancake = 251,
	waffle = 131,
	sandwichSoup = 187,
	asian_dumpling = 214,
	cornDogs = 507,
	MacNCheese,
	croquette_crab
}

public enum IngredientUpgradeIndex
{
	CornDog = 4,
	MacNCheese = 5,
	Croquette = 4
}

/// <summary>
/// Waffle street ingredients, as indexes in its ingredient table.
/// </summary>
public enum IngredientsUpgrade
{
	Waffle,
	Chocolate_Syrup_Bottle,
	Banana_Icecream,
	Strawberry_Ice_Cream,
	BlackBerry_IceCream,
	Strawberry_Syrup_Bottle,
	Maple_Syrup_Bottle,
	Icecream,
	Blueberry_Syrup_Bottle
}

/// <summary>
/// Alpine street ingredients, as indexes in its ingredient table.
/// </summary>
public enum IngredientType
{
	Fresh_Potatoes,
	Rosti,
	Susage,
	Pretzel,
	Sauerkraut,
	Ketchup,
	Mustard,
	CurrySauce,
	Fish = 1,
	Tofu = 0,
	Steak = 2,
	BokChoy = 3,
	Noodles = 5,
	Soygravy = 4
}

public enum ProductUpgradeType
{
	ChocolateFond,
	BlackForest,
	Schorle
}

public enum PlateUpgradeType
{
	AlpinePlates
}

public enum BubbleTeaIngridients
{
	StrawberryRaspberry,
	BlackberryBlueberry,
	MangoPasionFruit,
	TaroLavender,
	LimeMatcha,
	coconutVanilla,
	WhippedCream,
	FruitGarnish
}

public enum BubbleTeaDeliveryItems
{
	Baloon,
	Cups,
	Lollipop,
	popcorn
}

/// <summary>
/// Alpine street product ids and its serve buttons. The potato skins alone are 582 (as the levels order them), with
/// their dipping sauces 593-599 (ProductManager's alpineDishes); the schorle 588 (the levels' drink), the fondue 589
/// and the black forest cake 592 (the dessert CustomerHandler offers).
/// </summary>
public class FoodCategoryAndIDs
{
	public enum FoodIDs
	{
		DippingPlatter = 582,
		DippingPlatter2 = 593,
		DippingPlatter3,
		DippingPlatter4,
		DippingPlatter5,
		DippingPlatter6,
		DippingPlatter7,
		DippingPlatter8,
		PremiumDippingPlatter,
		Gespritzter = 588,
		Cocktail = 589,
		BlackForestCake = 592
	}

	public enum ServeButtons
	{
		Gespritzter,
		Cocktail,
		BlackForestCake
	}
}

/// <summary>
/// Tapas street product ids, as customers order them. The plates are 604-637 (the levels order up to 637).
/// </summary>
public enum TapasTypes
{
	PotatoWedges = 600,
	Croquette,
	CroquetteWithBechamelSauce,
	AAglioOlioPasta = 604,
	AArrabiataMacaroni,
	ABeefLasagna,
	ACarbonaraPasta,
	ACarbonaraPenne,
	ACheeseLasagna,
	ACheeseRavioli,
	ACheesySeashell,
	AChickenLasagna,
	AChickenSoup,
	ACoke,
	ACucumberMint,
	ADrPepper,
	AHollandTomatoSoup,
	ALasagna,
	ALemon7Up,
	ALemonHotPasta,
	ALemonPasta,
	AMacNCheese,
	AMeatLasagna,
	AMeatRavioli,
	AMuniaEhlPasta,
	AOliveRedPasta,
	AOreoSmoothie,
	APenneBolognese,
	APestoRigatoni,
	ARavioli,
	ARigatoniPasta,
	ASeashellPasta,
	ASphagettiBolognese,
	ASprite,
	AStarbucks,
	ATomatoHerbs,
	AVanillaShake,
	ACucFresca = 643,
	APFFresca = 644,
	ATamarindFresca = 645,
	AWateMelonFresca = 646,
	ATresLeches = 647
}

/// <summary>
/// Breakfast street product ids.
/// </summary>
public enum Breakfast
{
	bf_eggs1 = 241,
	bf_eggs2,
	bf_eggs3,
	bf_HG1,
	bf_HG2,
	bf_HG3,
	bf_HG4,
	bf_HG5,
	bf_HG6,
	bf_HG7,
	bf_pancake3
}

public enum Drinks
{
	OrangeJuice = 252
}

/// <summary>
/// Breakfast street's dessert (danish pastry), as CustomerHandler orders it.
/// </summary>
public enum SpecialItemName
{
	REELBASEDGAME = 271
}

/// <summary>
/// Sandwich street's soup and cola as customers order them. The street's products are 186 plus
/// their slot, as DailyQuestManager reads them: the cola 186 (as BeverageManager fills it), the
/// soup 187, the cookies 188.
/// </summary>
public enum CustomerOrder
{
	Soup = 187,
	Soda = 186
}

public enum e_SandwichKitchen
{
	SandwichKitchen_ChocochipCookies = 188
}

/// <summary>
/// The dishes that end Waffle street's level 1 and level 15 tutorials (ProductManager numbers the dishes):
/// the waffle with chocolate syrup, and the waffle with ice cream and strawberry syrup.
/// </summary>
public enum e_customer_ordered_waffleID
{
	Waffle = 272,
	True_belgian_waffle = 352
}

/// <summary>
/// Waffle street's drinks and cupcake as ordered: the ids of the ProductDetails served for them (the red
/// velvet hot chocolate 368, the shakes 369 and 370, the cupcake 371).
/// </summary>
public enum e_customer_ordered_drinkID
{
	Vanilla_shake = 369,
	Chocolate_shake = 370,
	Red_velvet_hot_chocolate = 368,
	CupCake = 371
}

/// <summary>
/// Waffle street's dessert, as CustomerHandler orders it.
/// </summary>
public enum SpecialItemID
{
	Cup_cake = 371
}

/// <summary>
/// Pasta street product and ingredient ids.
/// </summary>
public enum ProductID
{
	Item_MB_CAPPUCCINO = 0,
	Item_APP_GARLIC_BREAD = 1,
	Item_APP_FRENCH_FRIES = 2
}

public enum IngredientID
{
	Ingredient_1 = 1,
	Ingredient_2 = 2,
	Ingredient_3 = 3
}

/// <summary>
/// Pizza toppings; the names are matched against object names.
/// </summary>
public enum pizzaTop
{
	slice,
	cheese,
	doublecheese,
	tomato,
	olive,
	mushroom,
	doublemushroom,
	onion,
	papperoni,
	ham,
	bacon,
	sausage,
	chilli,
	fish,
	donut,
	cola,
	ronaldo
}
#endregion
