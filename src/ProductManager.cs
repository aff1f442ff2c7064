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

	public void SetPlateItems(int ingredientID)
	{
		AddIngredient(ingredientID, KitchenManager.instance.productIDsDictionary);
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

	public void SetPlateItemsForBreakfastStreet(int ingredientID)
	{
		AddIngredient(ingredientID, BreakfastKitchenManager.instance.productIDsDictionary);
	}

	public void SetPlateItemsForBubbleTea(int ingredientID)
	{
		AddIngredient(ingredientID, null);
	}

	public void SetPlateItemsForFishAndChips(int ingredientID)
	{
		AddIngredient(ingredientID, null);
		// The first tutorial's dish: the fried cod (86) alone on a plate serves level 1's first order, 531.
		if (spriteName == "86,") productID = 531;
	}

	/// <summary>
	/// Mode 0 puts an ingredient (or, with ingredientID -1, the whole stack of source) on a plate,
	/// mode 1 on the work slab, mode 2 stores the stack of source.
	/// </summary>
	public void SetPlateItemsForWaffle(int ingredientID, int mode, Transform source = null)
	{
		if (ingredientID != -1)
		{
			AddIngredient(ingredientID, null);
			return;
		}
		ProductManager stack = source != null ? source.GetComponent<ProductManager>() : null;
		matched = false;
		added = false;
		if (stack == null || stack.ingredientIDs.Count == 0 || (mode != 2 && ingredientIDs.Count > 0))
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
	}

	/// <summary>
	/// Appliance-made products are whole dishes: the plate takes the product id, and the price of
	/// the city's product with that id.
	/// </summary>
	public void SetPlateItemsForBBQStreet(int productId)
	{
		SetProduct(productId);
	}

	public void SetPlateItemsForTapasStreet(int productId)
	{
		SetProduct(productId);
	}

	public void SetPlateItemsForAlpineStreet(int productId)
	{
		SetProduct(productId);
	}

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
