using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The dish on a plate (or slab, tray, glass): the ingredients put on it and the product they
/// make. An ingredient is taken only when the plate's ingredients with it still make a product
/// of the city's product table (ingredient ids ascending, each followed by a comma, as in
/// productIDsDictionary); cities without a table take any new ingredient. The price is the sum of
/// the ingredients' prices at their upgrade levels, and XP the sum of their XP.
/// </summary>
public class ProductManager : MonoBehaviour
{
	/// <summary>
	/// Whether the last ingredient offered to a plate was taken; the kitchen clears it after it
	/// has used up the dragged copy.
	/// </summary>
	public static bool added;

	public int productID = -1;
	public int productPrice;
	public int XP;
	/// <summary>
	/// The product's key, the ascending ingredient ids ("7,10," is a round pizza base with cheese).
	/// </summary>
	public string spriteName = string.Empty;
	public List<int> ingredientIDs = new List<int>();
	public int[] ingredientContains = new int[0];
	public bool isItemPrepared;
	public bool matched;
	public bool canPutIngredients = true;
	public bool isjuicefilled;
	public int pizzaBaseIndex;

	public void Reset()
	{
		productID = -1;
		productPrice = 0;
		XP = 0;
		spriteName = string.Empty;
		ingredientIDs.Clear();
		ingredientContains = new int[0];
		isItemPrepared = false;
		matched = false;
		canPutIngredients = true;
		isjuicefilled = false;
		pizzaBaseIndex = 0;
	}

	/// <summary>
	/// City 1: KitchenManager's table numbers the plate's looks (pasta 0 with red sauce 1, cheese 2, olives 3; white
	/// pasta 4 with white sauce 5, basil 6). The customers order a sauced pasta: red sauce 0, with cheese 1, with olives
	/// 2, with both 3; white sauce 5, with basil 6; pasta without its sauce is none (-1). A pasta made is cooked.
	/// </summary>
	static readonly int[] pastaProducts = { -1, 0, -1, -1, 1, 2, -1, 3, -1, 5, -1, 6 };

	public void SetPlateItems(int ingredientID)
	{
		if (AddIngredient(ingredientID, KitchenManager.instance.productIDsDictionary))
		{
			// The cook quest counts a pasta when the ingredient just put on it (its last) is the quest's sauce or side.
			ingredientIDs.Remove(ingredientID);
			ingredientIDs.Add(ingredientID);
			productID = pastaProducts[productID];
			if (productID != -1)
			{
				DailyQuestManager.OnEventForQuest<ProductManager, e_Quest_Type>(this, e_Quest_Type.Cook, false);
			}
		}
	}

	public void SetPlateItemsForPizza(int ingredientID)
	{
		// Ingredients 7, 8 and 9 are the round, square and triangle bases.
		if (AddIngredient(ingredientID, PizzaKitchenManager.instance.productIDsDictionary) && ingredientID >= 7 && ingredientID <= 9)
		{
			pizzaBaseIndex = ingredientID - 7;
		}
		// The customers order pizzas (always with cheese) by the ids 12-22 and 26-38, in the order of
		// productIDsDictionaryDelivery (23-25 are the drink, the wings and the truffle).
		int delivery;
		productID = PizzaKitchenManager.instance.productIDsDictionaryDelivery.TryGetValue(spriteName, out delivery) ? delivery + (delivery < 11 ? 12 : 15) : -1;
	}

	/// <summary>
	/// Bakery cakes: a base (square 20, round 21) first, its butter cream (22) next, then any of the glaze (23) and the
	/// fruit (strawberry 24, pineapple 25, cherry 26, kiwi 27), all before the cake is baked. A base with its butter
	/// cream is a cake the customers order, 66 to 129: 66, plus 1 on the round base, plus 2 x the toppings over the
	/// butter cream as bits (glaze 1, strawberry 2, pineapple 4, cherry 8, kiwi 16). Level 1's tutorial cake, the
	/// square butter cream cake, is 66; the round one 67, the square one with glaze 68.
	/// </summary>
	public void SetPlateItemsForBakery(int ingredientID)
	{
		bool isBase = ingredientID == 20 || ingredientID == 21;
		if (isBase != (ingredientIDs.Count == 0) || (ingredientID > 22 && !ingredientIDs.Contains(22)) || isItemPrepared)
		{
			matched = false;
			added = false;
			return;
		}
		AddIngredient(ingredientID, null);
		productID = -1;
		if (ingredientIDs.Contains(22))
		{
			productID = ingredientIDs.Contains(21) ? 67 : 66;
			foreach (int id in ingredientIDs)
			{
				if (id > 22) productID += 2 << (id - 23);
			}
		}
	}

	/// <summary>
	/// Sandwich street: the bread (28) first, then its fillings (cheese 29 to onion 34), while the sandwich is open
	/// (canPutIngredients: it closes on the grill). The sandwich is the product of SandwichKitchenManager's table, or
	/// -1 for bread alone or fillings the table lacks.
	/// </summary>
	public void SetPlateItemsForSandwich(int ingredientID)
	{
		if ((ingredientID == 28) != (ingredientIDs.Count == 0) || isItemPrepared)
		{
			matched = false;
			added = false;
			return;
		}
		if (AddIngredient(ingredientID, null))
		{
			int product;
			productID = SandwichKitchenManager.instance.productIDsDictionary.TryGetValue(spriteName, out product) ? product : -1;
		}
	}

	/// <summary>
	/// Breakfast street: a plate takes each of the egg (51), fried tomatoes (52), toast (53), bacon (54), sausage (55)
	/// and baked beans (56) once, in any order, and shows its layer (the child with that ingredient id, if any); the
	/// dish is the product of BreakfastKitchenManager's table, or -1 if none.
	/// </summary>
	public void SetPlateItemsForBreakfastStreet(int ingredientID)
	{
		if (AddIngredient(ingredientID, null))
		{
			foreach (Transform layer in transform)
			{
				IngredientDetails details = layer.GetComponent<IngredientDetails>();
				if (details != null && details.ID == ingredientID) layer.gameObject.SetActive(true);
			}
			int product;
			productID = BreakfastKitchenManager.instance.productIDsDictionary.TryGetValue(spriteName, out product) ? product : -1;
		}
	}

	public void SetPlateItemsForBubbleTea(int ingredientID)
	{
		AddIngredient(ingredientID, null);
		productID = ProductOf(teaRows, teaToppings);
	}

	public void SetPlateItemsForAsian(int ingredientID)
	{
		// One dish a plate: tofu, fish or steak (35-37) is not put on a plate that holds one.
		if (ingredientID <= 37 && ingredientIDs.Exists(id => id <= 37))
		{
			matched = false;
			added = false;
			return;
		}
		AddIngredient(ingredientID, null);
		int place = System.Array.IndexOf(asianSides, Key(ingredientIDs.FindAll(id => id > 37)));
		int dish = ingredientIDs.Count > 0 && ingredientIDs[0] <= 37 ? ingredientIDs[0] - 35 : -1;
		productID = dish >= 0 && place >= 0 ? asianPlaces[place] + dish * (place == 0 || place == 7 ? 1 : 3) : -1;
	}

	public void SetPlateItemsForMaxicon(int ingredientID)
	{
		AddIngredient(ingredientID, null);
		productID = ProductOf(texMexRows, texMexSides);
		ShowLayers();
	}

	/// <summary>
	/// Space street's plates (the ids SpaceStreetKitchenManager's CheckProduct takes for plates, 650-673): the dish
	/// (star steak 106, grilled space crab 107, astro burrito 108), one a plate, is the block of eight from 650, 658
	/// or 666; the sides (rance sauce 109, space salad 110, white rice 111) are the place in it, as bits (rance sauce
	/// 1, space salad 2, white rice 4). The star steak alone, level 1's tutorial dish, is 650.
	/// </summary>
	public void SetPlateItemsForSpaceStreet(int ingredientID)
	{
		if (ingredientID <= 108 && ingredientIDs.Exists(id => id <= 108))
		{
			matched = false;
			added = false;
			return;
		}
		AddIngredient(ingredientID, null);
		int dish = ingredientIDs.Count > 0 && ingredientIDs[0] <= 108 ? ingredientIDs[0] - 106 : -1;
		productID = dish >= 0 ? 650 + dish * 8 : -1;
		foreach (int id in ingredientIDs)
		{
			if (dish >= 0 && id > 108) productID += 1 << (id - 109);
		}
	}

	public void SetPlateItemsForFishAndChips(int ingredientID)
	{
		AddIngredient(ingredientID, null);
		int dish;
		productID = fishDishes.TryGetValue(spriteName, out dish) ? dish : -1;
	}

	/// <summary>
	/// The sixteen fish-and-chips dishes (531-546 in the kitchen's CheckProduct): a fried cod (86) with any of the four
	/// sides a plate shows as layers (ChangeItemSpriteAccordingToUpgradeLevel): ketchup 85 and hand-cut chips 87 (level
	/// 1), mustard 88 and mushy beans 89 (unlocked later, in that order). Numbered from the cod alone (531, the first
	/// tutorial's) by its sides, each a bit in that order: the cod with ketchup 532, with chips 533, with both 534, with
	/// mustard 535... with all four 546.
	/// </summary>
	static readonly Dictionary<string, int> fishDishes = new Dictionary<string, int>()
	{
		{ "86,", 531 }, { "85,86,", 532 }, { "86,87,", 533 }, { "85,86,87,", 534 },
		{ "86,88,", 535 }, { "85,86,88,", 536 }, { "86,87,88,", 537 }, { "85,86,87,88,", 538 },
		{ "86,89,", 539 }, { "85,86,89,", 540 }, { "86,87,89,", 541 }, { "85,86,87,89,", 542 },
		{ "86,88,89,", 543 }, { "85,86,88,89,", 544 }, { "86,87,88,89,", 545 }, { "85,86,87,88,89,", 546 }
	};

	/// <summary>
	/// Mode 0 puts an ingredient (or, with ingredientID -1, the whole stack of source) on a plate,
	/// mode 1 on the work slab, mode 2 stores the stack of source. A plate takes the stack while it
	/// holds no waffle or ice cream (fruit may be on it already).
	/// </summary>
	public void SetPlateItemsForWaffle(int ingredientID, int mode, Transform source = null)
	{
		if (ingredientID != -1)
		{
			AddIngredient(ingredientID, null);
			ShowWaffleLayers();
			return;
		}
		ProductManager stack = source != null ? source.GetComponent<ProductManager>() : null;
		matched = false;
		added = false;
		if (stack == null || stack.ingredientIDs.Count == 0 || (mode != 2 && (ingredientIDs.Contains(57) || ingredientIDs.Contains(64))))
		{
			return;
		}
		foreach (int id in stack.ingredientIDs)
		{
			if (!ingredientIDs.Contains(id)) ingredientIDs.Add(id);
		}
		ingredientIDs.Sort();
		ingredientContains = ingredientIDs.ToArray();
		productPrice += stack.productPrice;
		XP += stack.XP;
		spriteName = Key(ingredientIDs);
		isItemPrepared = stack.isItemPrepared;
		matched = true;
		added = true;
		ShowWaffleLayers();
	}

	/// <summary>
	/// A waffle dish shows the layers (children with IngredientDetails: W, Chs, I...) of the ingredients it holds,
	/// and takes its product id.
	/// </summary>
	void ShowWaffleLayers()
	{
		productID = ProductOf(waffleRows, waffleFruits);
		ShowLayers();
	}

	/// <summary>
	/// The dish shows the layers (children with IngredientDetails) of the ingredients it holds.
	/// </summary>
	void ShowLayers()
	{
		foreach (Transform layer in transform)
		{
			IngredientDetails details = layer.GetComponent<IngredientDetails>();
			if (details != null)
			{
				layer.gameObject.SetActive(ingredientIDs.Contains(details.ID));
			}
		}
	}

	/// <summary>
	/// Waffle street's dishes, 7 ids a row (the ids WaffleKitchenManager's CheckProduct takes for plates): the slab's
	/// base and syrup (waffle 57, ice cream 64; chocolate 58, strawberry 62, maple 63, blueberry 65 syrup) pick the
	/// row, the fruit put on the plate (banana 59, strawberry 60, blackberry 61: none, one or two) the place in it.
	/// Level 1's tutorial dish, the waffle with chocolate syrup, is 272; level 15's, the waffle with ice cream and
	/// strawberry syrup, 352; level 25's, the ice cream with blueberry syrup, 312.
	/// </summary>
	static readonly Dictionary<string, int> waffleRows = new Dictionary<string, int>()
	{
		{ "57,58,", 272 }, { "57,62,", 288 }, { "57,63,", 296 }, { "64,65,", 312 }, { "57,65,", 336 }, { "57,62,64,", 352 }, { "57,58,64,", 360 }
	};
	static readonly string[] waffleFruits = { "", "59,", "60,", "61,", "59,60,", "59,61,", "60,61," };

	/// <summary>
	/// Asian street's plates (the ids AsianKitchenManager's CheckProduct takes for plates, 189-212): the dish (tofu 35,
	/// fish 36, steak 37) with its sides (bok choy 38, soy gravy 39, noodles 40). Alone the dishes are 189-191; with
	/// one side 192-200 and with two 201-209, three ids a dish in the order of asianSides; with all three 210-212.
	/// The tofu dishes are the first of each: 189, 192-194, 201-203, 210 (level 1's dish, tofu alone, is 189).
	/// </summary>
	static readonly string[] asianSides = { "", "38,", "40,", "39,", "38,39,", "38,40,", "39,40,", "38,39,40," };
	static readonly int[] asianPlaces = { 189, 192, 193, 194, 201, 202, 203, 210 };

	/// <summary>
	/// The Tex-Mex plates, 8 ids a row from 39 (the ids MaxiconKitchenManager's CheckProduct takes for plates): the
	/// dish (quesadilla 14, chicken steak 15, chimichanga 16) picks the row, the sides (sour cream 17, salad 18, rice
	/// 19: none, one, two or all) the place in it. Level 1's dish, the quesadilla alone, is 39.
	/// </summary>
	static readonly Dictionary<string, int> texMexRows = new Dictionary<string, int>()
	{
		{ "14,", 39 }, { "15,", 47 }, { "16,", 55 }
	};
	static readonly string[] texMexSides = { "", "17,", "18,", "19,", "17,18,", "17,19,", "18,19,", "17,18,19," };

	/// <summary>
	/// The bubble teas, 8 ids a row from 476 (the ids BubbleTeaKitchenManager's CheckProduct takes for teas): the
	/// flavour (lime and matcha 77, taro and lavender 78, coconut and vanilla 79, mango and passion fruit 80,
	/// blueberry and blackberry 82, strawberry and raspberry 83) picks the row, the toppings (boba 84, whipped cream
	/// 76, fruit garnish 81: none, one, two or all) the place in it. Level 1's tutorial tea, lime and matcha with
	/// boba and whipped cream, is 480.
	/// </summary>
	static readonly Dictionary<string, int> teaRows = new Dictionary<string, int>()
	{
		{ "77,", 476 }, { "78,", 484 }, { "79,", 492 }, { "80,", 500 }, { "82,", 508 }, { "83,", 516 }
	};
	static readonly string[] teaToppings = { "", "84,", "76,", "81,", "76,84,", "81,84,", "76,81,", "76,81,84," };

	/// <summary>
	/// An ice cream takes an ingredient (the candy floss cone, a flavour from the maker, a topping) and shows it;
	/// one the maker let overflow takes none and stays no product.
	/// </summary>
	public void SetPlateItemsForIcecream(int ingredientID)
	{
		if (AddIngredient(ingredientID, null))
		{
			int id;
			productID = icecreams.TryGetValue(spriteName, out id) ? id : -1;
			ShowLayers();
		}
	}

	/// <summary>
	/// The ice creams the ice cream city's customers order (IcecreamKitchenManager's CheckProduct takes them): a
	/// flavour (lavender 67, raspberry 69, caramel 71, matcha 73) in a cup (no ingredient) or a candy floss cone (66),
	/// with no topping or one (sour patch 68, toffee popcorn 70, wafer cigar 72, chocolate candy 74, crystalized
	/// flower 75). Each takes only what is unlocked by the first level that orders it: the eight of lavender and
	/// raspberry with or without the sour patch from level 1 (level 1's tutorial ice cream, the cone of lavender with
	/// sour patch, is 372), then the toppings and flavours as their levels come.
	/// </summary>
	static readonly Dictionary<string, int> icecreams = new Dictionary<string, int>()
	{
		{ "66,67,68,", 372 }, { "66,69,", 373 }, { "67,", 374 }, { "67,68,", 375 }, { "66,67,", 377 }, { "66,68,69,", 378 },
		{ "69,", 379 }, { "68,69,", 382 },
		{ "66,69,70,", 380 }, { "66,67,70,", 381 },
		{ "66,69,72,", 383 }, { "66,71,72,", 384 }, { "66,71,", 385 }, { "66,67,72,", 386 }, { "66,68,71,", 387 },
		{ "66,72,73,", 388 }, { "66,73,", 389 }, { "66,67,74,", 390 }, { "66,68,73,", 391 }, { "66,70,73,", 392 },
		{ "66,69,74,", 393 }, { "66,71,74,", 394 }, { "66,73,74,", 395 }, { "66,67,75,", 397 }, { "66,73,75,", 398 }
	};

	/// <summary>
	/// The product of the ingredients: the row whose key is the ingredients not among the extras, and the place of
	/// the extras in that row; -1 if the dish is none of them.
	/// </summary>
	int ProductOf(Dictionary<string, int> rows, string[] extras)
	{
		List<int> main = new List<int>();
		List<int> rest = new List<int>();
		foreach (int id in ingredientIDs)
		{
			if (System.Array.Exists(extras, e => e == id + ",")) rest.Add(id);
			else main.Add(id);
		}
		int row;
		int place = System.Array.IndexOf(extras, Key(rest));
		return rows.TryGetValue(Key(main), out row) && place >= 0 ? row + place : -1;
	}

	/// <summary>
	/// BBQ street: an ingredient goes on a plate or tray that has a place for it (a child with that
	/// ingredient id, shown once it is on); the dish is the product of BBQKitchenManager's table,
	/// or -1 if none.
	/// </summary>
	public void SetPlateItemsForBBQ(int ingredientID)
	{
		Transform layer = null;
		foreach (Transform child in transform)
		{
			IngredientDetails details = child.GetComponent<IngredientDetails>();
			if (details != null && details.ID == ingredientID) layer = child;
		}
		if (layer == null)
		{
			matched = false;
			added = false;
		}
		else if (AddIngredient(ingredientID, null))
		{
			layer.gameObject.SetActive(true);
			int product;
			productID = BBQKitchenManager.instance.productIDsDictionary.TryGetValue(spriteName, out product) ? product : -1;
		}
	}

	/// <summary>
	/// BBQ street's oven and fryer: the mac and cheese (ingredient 47) or the corn dog (50) is the
	/// first ingredient of its plate, which takes root beer or grilled zucchini after it.
	/// </summary>
	public void SetPlateItemsForBBQStreet(int productId)
	{
		Reset();
		AddIngredient(productId == (int)ProductListID.MacNCheese ? 47 : 50, null);
		productID = BBQKitchenManager.instance.productIDsDictionary[spriteName];
		isItemPrepared = true;
	}

	/// <summary>
	/// Tapas street: a plate takes a tapa from the pans and its sides, the croquette fryer's plate its
	/// croquette and the bechamel sauce; the layer of each ingredient on it (a child with that
	/// ingredient id) shows. The dish is the product of tapasDishes, or -1 if none.
	/// </summary>
	public void SetPlateItemsForTapas(int ingredientID)
	{
		if (AddIngredient(ingredientID, null))
		{
			int dish;
			productID = tapasDishes.TryGetValue(spriteName, out dish) ? dish : -1;
			foreach (Transform layer in transform)
			{
				IngredientDetails details = layer.GetComponent<IngredientDetails>();
				if (details != null && details.ID == ingredientID) layer.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Tapas street's dishes, of its ingredients (calamari 97, patatas bravas 98, marinated olive 99,
	/// lemon slice 100, chorizo 101, padron pepper 102, chilli aioli 103, bechamel sauce 104,
	/// croquette 105), each first ordered at a level that has its ingredients: level 1's calamari
	/// with marinated olives 630, the calamari 632, the patatas bravas 633, the patatas bravas with
	/// chilli aioli 634, the chorizo with lemon slice 636, the padron peppers 637; the croquette 601,
	/// with bechamel sauce 602.
	/// </summary>
	static readonly Dictionary<string, int> tapasDishes = new Dictionary<string, int>()
	{
		{ "97,99,", 630 }, { "97,", 632 }, { "98,", 633 }, { "98,103,", 634 }, { "100,101,", 636 }, { "102,", 637 },
		{ "105,", (int)TapasTypes.Croquette }, { "104,105,", (int)TapasTypes.CroquetteWithBechamelSauce }
	};

	/// <summary>
	/// Tapas street's croquette fryer: its plate takes the croquette (ingredient 105) it fried.
	/// </summary>
	public void SetPlateItemsForTapasStreet(int productId)
	{
		Reset();
		SetPlateItemsForTapas(105);
		isItemPrepared = true;
	}

	/// <summary>
	/// Alpine street's potato oven fills its plates (PotatoOven passes 92) with potato skins, ingredient 90: the dipping
	/// platter, which takes the sauces after it.
	/// </summary>
	public void SetPlateItemsForAlpineStreet(int productId)
	{
		Reset();
		SetPlateItemsForAlpine(90);
		isItemPrepared = true;
	}

	/// <summary>
	/// Alpine street: a plate takes each ingredient once and shows its layer (the child with that ingredient id, if any);
	/// the dish is the product of alpineDishes, or -1 if none.
	/// </summary>
	public void SetPlateItemsForAlpine(int ingredientID)
	{
		if (AddIngredient(ingredientID, null))
		{
			foreach (Transform layer in transform)
			{
				IngredientDetails details = layer.GetComponent<IngredientDetails>();
				if (details != null && details.ID == ingredientID) layer.gameObject.SetActive(true);
			}
			int product;
			productID = alpineDishes.TryGetValue(spriteName, out product) ? product : -1;
		}
	}

	/// <summary>
	/// Alpine street's dishes (the ids AlpineKitchenManager's CheckProduct takes for plates), of its ingredients (sausage
	/// 88, pretzel bun 89, potato skins 90, ketchup 91, mustard 92, sauerkraut 93, rosti 94, cheese 95, curry sauce 96):
	/// the bratwurst, a sausage in a pretzel bun, is 581, with ketchup 580 (level 1's tutorial dish), with sauerkraut
	/// 584; the rosti with cheese 583; the potato skins alone the first dipping platter (582), with the dipping sauces
	/// the next seven.
	/// </summary>
	static readonly Dictionary<string, int> alpineDishes = new Dictionary<string, int>()
	{
		{ "88,89,", 581 }, { "88,89,91,", 580 }, { "88,89,93,", 584 }, { "94,95,", 583 },
		{ "90,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter }, { "90,91,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter2 },
		{ "90,92,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter3 }, { "90,96,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter4 },
		{ "90,91,92,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter5 }, { "90,91,96,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter6 },
		{ "90,92,96,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter7 }, { "90,91,92,96,", (int)FoodCategoryAndIDs.FoodIDs.DippingPlatter8 }
	};

	void SetProduct(int productId)
	{
		productID = productId;
		productPrice = 0;
		foreach (ProductUpgrade pu in UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade)
		{
			if (pu.productID == productId)
			{
				productPrice = pu.price[pu.upgradeLevel];
			}
		}
		isItemPrepared = true;
		matched = true;
	}

	bool AddIngredient(int id, IDictionary<string, int> products)
	{
		matched = false;
		added = false;
		if (!canPutIngredients || ingredientIDs.Contains(id))
		{
			return false;
		}
		List<int> ids = new List<int>(ingredientIDs);
		ids.Add(id);
		ids.Sort();
		string key = Key(ids);
		if (products != null && !products.ContainsKey(key))
		{
			return false;
		}
		ingredientIDs = ids;
		ingredientContains = ids.ToArray();
		if (products != null)
		{
			productID = products[key];
		}
		spriteName = key;
		// The dish shows on the plate from its first ingredient on.
		gameObject.SetActive(true);
		productPrice += IngredientPrice(id);
		XP += id >= 0 && id < Ingredients.IngredientXP.Length ? Ingredients.IngredientXP[id] : 0;
		matched = true;
		added = true;
		return true;
	}

	static string Key(List<int> ids)
	{
		string key = "";
		foreach (int i in ids)
		{
			key += i + ",";
		}
		return key;
	}

	/// <summary>
	/// Price of an ingredient at its upgrade level: the city's ingredient with that id, else the
	/// ingredient at that index of the city's table.
	/// </summary>
	static int IngredientPrice(int id)
	{
		IngredientUpgrade[] table = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
		IngredientUpgrade found = null;
		foreach (IngredientUpgrade iu in table)
		{
			if (iu.ingredientID == id) found = iu;
		}
		if (found == null && id >= 0 && id < table.Length) found = table[id];
		return found != null && found.price.Length > 0 ? found.price[Mathf.Min(found.upgradeLevel, found.price.Length - 1)] : 0;
	}
}
