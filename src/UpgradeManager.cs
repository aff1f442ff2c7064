/*
 * Keeps the per-city upgrade tables for kitchen appliances, ingredients, products and exterior
 * items, and the levels the player has bought. ParseUpgradeData builds the tables from a JSON
 * config and sizes the static level arrays. LoadUpgradeLevel then fills those arrays from
 * PlayerPrefs, and UpdateAllUpgradeLevels copies them into each record's upgradeLevel, which
 * SaveUpgradeLevel also does after writing them back. Exterior items instead keep their level and
 * timer inside the record, saved one at a time as JSON, and each running upgrade is a coroutine
 * that ticks once a second until the level rises. The Stats methods turn the current city's levels
 * into 0..1 shares kept in static fields for screens to read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One kitchen appliance's upgrade record. Per-level arrays are indexed by upgrade level.
/// </summary>
[System.Serializable]
public class ApplianceUpgrade
{
	public string applianceName;
	/// <summary>
	/// Not read from the config. It is overwritten from the saved level arrays by
	/// UpdateUpgradeLevelAppliance, so it is 0 until levels are loaded.
	/// </summary>
	public int upgradeLevel;
	public int unlockLevel;
	public int maxUpgradeLevel;
	public int[] capacity;
	/// <summary>
	/// CalculateUpgradeAffected treats entry 0 as the base time and the last entry as the shortest,
	/// so time saved is base minus the entry at the current level.
	/// </summary>
	public int[] preprationTime;
	public int[] upgradeCostCoins;
	public int[] upgradeCostGolds;
	public int[] xpRewarded;
}

/// <summary>
/// One ingredient's upgrade record; price is the sale price per upgrade level.
/// </summary>
[System.Serializable]
public class IngredientUpgrade
{
	public string ingredientName;
	/// <summary>
	/// Taken from the config's "id" field, separately from the item's position in the city's list,
	/// which is what the level arrays are indexed by.
	/// </summary>
	public int ingredientID;
	/// <summary>
	/// Filled from ingredientUpgradeLevel for city 0 or from a newCitiesIngredientUpgradeLevel row
	/// for other cities, never from the config.
	/// </summary>
	public int upgradeLevel;
	public int unlockLevel;
	public int maxUpgradeLevel;
	public int[] price;
	public int[] upgradeCostCoins;
	public int[] upgradeCostGolds;
	public int[] xpRewarded;
}

/// <summary>
/// One product's upgrade record; price is the sale price per upgrade level.
/// </summary>
[System.Serializable]
public class ProductUpgrade
{
	public string productName;
	public int productID;
	/// <summary>
	/// Like the other records, the product's position in its city list, not this ID, picks its slot
	/// in the level tables.
	/// </summary>
	public int upgradeLevel;
	public int unlockLevel;
	public int maxUpgradeLevel;
	public int[] price;
	public int[] upgradeCostCoins;
	public int[] upgradeCostGolds;
	public int[] xpRewarded;
}

/// <summary>
/// One exterior (interior decoration) item. Buying starts a timer of upgradeTime[level + 1]
/// seconds from startDate; when it runs out the level rises. The bonuses are read at the
/// current level.
/// </summary>
[System.Serializable]
public class InteriorUpgrade
{
	public int id;
	public string name;
	/// <summary>
	/// Unlike the kitchen records, this level lives in the record itself and is saved with it by
	/// SaveSingleObject.
	/// </summary>
	public int upgradeLevel;
	public int maxUpgradeLevel;
	/// <summary>
	/// True from the moment an upgrade is bought until UpgradeDone clears it. The timer coroutine
	/// checks it each second and ends once it is false.
	/// </summary>
	public bool isUpgradeStarted;
	/// <summary>
	/// Parsed with Convert.ToDateTime and compared with DateTime.Now, so it holds local time. It is
	/// empty when no upgrade is running and must be a valid date whenever isUpgradeStarted is true.
	/// </summary>
	public string startDate;
	public int[] upgradeCostCoins;
	public int[] upgradeCostGolds;
	public int[] speedUpCostGems;
	public int[] xpRewarded;
	/// <summary>
	/// Entry level + 1 is the length in seconds of the upgrade leading to that level, so entry 0 is
	/// never read by the timer.
	/// </summary>
	public int[] upgradeTime;
	/// <summary>
	/// These four bonus arrays are read at every level from 0 through maxUpgradeLevel by
	/// CalculateNextUpgradeValue, so each needs at least maxUpgradeLevel + 1 entries.
	/// </summary>
	public float[] customerWaitTime;
	public int[] tipValue;
	public float[] tipTime;
	public int[] extraCustomer;
}

/// <summary>
/// Each of these wrappers holds one city's list, so the static arrays below can be indexed by city
/// id.
/// </summary>
[System.Serializable]
public class ApplianceUpgradePerCity
{
	public ApplianceUpgrade[] applianceUpgrade;
}

[System.Serializable]
public class IngredientUpgradePerCity
{
	public IngredientUpgrade[] ingredientUpgrade;
}

[System.Serializable]
public class ProductUpgradePerCity
{
	public ProductUpgrade[] productUpgrade;
}

[System.Serializable]
public class ExteriorUpgradePerCity
{
	public InteriorUpgrade[] interiorUpgrade;
}

/// <summary>
/// Player level table: target[l - 1] is the XP needed at level l, with its rewards.
/// </summary>
[System.Serializable]
public class PlayerXP
{
	public int initialTarget;
	/// <summary>
	/// Parsed as ints from "target"; initialTarget comes from its own key and is kept separately.
	/// </summary>
	public int[] target;
	public int[] rewardedCoins;
	public int[] rewardedGolds;
}

/// <summary>
/// Holds the upgrade tables of every city (parsed from the game config), the levels the player
/// bought (saved in PlayerPrefs) and the exterior upgrade timers.
/// City 0 keeps its levels in the one-dimensional arrays, city c > 0 in row c - 1 of the
/// newCities tables.
/// </summary>
public class UpgradeManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. Static parsing code uses it only when it is non-null, to reach the coroutine
	/// methods.
	/// </summary>
	public static UpgradeManager instance;

	/// <summary>
	/// One entry per city in config order, indexed by city id. These are null until
	/// ParseUpgradeData runs.
	/// </summary>
	public static ApplianceUpgradePerCity[] applianceUpgradePerCity;
	public static IngredientUpgradePerCity[] ingredientUpgardePerCity;
	public static ProductUpgradePerCity[] productUpgradePerCity;
	public static ExteriorUpgradePerCity[] exteriorUpgradePerCity;
	public static PlayerXP playerXP = new PlayerXP();

	/// <summary>
	/// City 0 only, indexed by the item's position in city 0's list. ParseUpgradeData resizes
	/// these, replacing the empty defaults.
	/// </summary>
	public static int[] applianceUpgradeLevel = new int[0];
	public static int[] productUpgradeLevel = new int[0];
	public static int[] ingredientUpgradeLevel = new int[0];
	public static int[] interiorUpgradeLevel = new int[0];
	/// <summary>
	/// Row c - 1 holds city c. Columns are wide enough for the largest list of any city above 0, so
	/// shorter cities leave trailing columns unused.
	/// </summary>
	public static int[,] newCitiesApplianceUpgradeLevel = new int[0, 0];
	public static int[,] newCitiesProductUpgradeLevel = new int[0, 0];
	public static int[,] newCitiesIngredientUpgradeLevel = new int[0, 0];

	public static int extraTipAmount;

	// Gem cost to refill a dessert, indexed by the dessert's product upgrade level.
	public static int[] refillCostSI2 = new int[0];
	public static int[] refillCostChoclateTruffle = new int[0];
	public static int[] refillCostChurros = new int[0];
	public static int[] refillCostCookies = new int[0];
	public static int[] refillCostAsianPudding = new int[0];
	public static int[] refillCostDonuts = new int[0];
	public static int[] refillCostBBQ_KeyLime = new int[0];
	public static int[] refillCostDanishPastry = new int[0];
	public static int[] refillCostCupcake = new int[0];
	public static int[] refillCostCakePop = new int[0];
	public static int[] refillBubbleTeaFortuneCookies = new int[0];
	public static int[] refillCostCherryTrat = new int[0];
	public static int[] refillCostBlackForestCake = new int[0];
	public static int[] refillCostTresLechesCake = new int[0];
	public static int[] refillCostTessaractChurros = new int[0];

	// How many of each dessert a refill gives.
	public static int maxSI2 = 10;
	public static int maxCountChoclateTruffle = 10;
	public static int maxCountChurros = 10;
	public static int maxCountCookies = 10;
	public static int maxCountPudding = 10;
	public static int maxCountDonuts = 10;
	public static int maxCountKeyLime = 10;
	public static int maxCountDanishPastry = 10;
	public static int maxCountCupcake = 10;
	public static int maxCountCakePop = 10;
	public static int maxCountFortuneCookie = 10;
	public static int maxCountCherryTrat = 10;
	public static int maxBlackForestCake = 10;
	public static int maxTresLechesCake = 10;
	public static int maxTessaractChurros = 10;

	// Stat bars (0..1) of the kitchen stats screen and of the exterior item info popup.
	public static float currentFoodUpgradeProgress;
	public static float currentPriceIncreasedProgress;
	public static float currentTimeDecreasedProgress;
	public static float interiorCurrentUpgradeProgress;
	/// <summary>
	/// Each pair holds the share at the present levels and the share with the selected item one
	/// level higher.
	/// </summary>
	public static float currentExtraCustomerProgress, nextExtraCustomerProgress;
	public static float currentWaitTimeProgress, nextWaitTimeProgress;
	public static float currentTipAmountProgress, nextTipAmountProgress;
	public static float currentTipTimeProgress, nextTipTimeProgress;

	/// <summary>
	/// Set in Awake so a ParseUpgradeData that runs later can restart timers on this component.
	/// </summary>
	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Covers the case where the config was parsed before this component existed; its timers start
	/// here instead.
	/// </summary>
	void Start()
	{
		ResumeTimers();
	}

	/// <summary>
	/// Timers of exterior items bought in an earlier session go on from their saved start.
	/// </summary>
	public void ResumeTimers()
	{
		// Old coroutines hold references to records that a new parse replaces. Stopping them first
		// also keeps a second call from running two timers for one item.
		StopAllCoroutines();
		// Null until ParseUpgradeData has run, in which case there is nothing to resume yet.
		if (exteriorUpgradePerCity == null) return;
		for (int c = 0; c < exteriorUpgradePerCity.Length; c++)
		{
			for (int i = 0; i < exteriorUpgradePerCity[c].interiorUpgrade.Length; i++)
			{
				if (exteriorUpgradePerCity[c].interiorUpgrade[i].isUpgradeStarted)
				{
					StartTimer(c, i);
				}
			}
		}
	}

	#region Parsing
	/// <summary>
	/// Reads the "Upgrades" section of the game config (shape in resources-requests), then loads
	/// the levels saved on this device.
	/// </summary>
	public static void ParseUpgradeData(string jsonString)
	{
		// The indexer lookups below throw KeyNotFoundException when a required key is absent. Only
		// "Refill" is optional.
		var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		var upgrades = dict["Upgrades"] as Dictionary<string, object>;

		var xp = upgrades["PlayerXP"] as Dictionary<string, object>;
		playerXP = new PlayerXP();
		playerXP.initialTarget = Convert.ToInt32(xp["initial_target"]);
		playerXP.target = Ints(xp["target"]);
		playerXP.rewardedCoins = Ints(xp["rewarded_coins"]);
		playerXP.rewardedGolds = Ints(xp["rewarded_golds"]);

		object refillObj;
		// Desserts not listed here keep their previous cost and count, which before any parse are
		// an empty array and 10.
		if (upgrades.TryGetValue("Refill", out refillObj))
		{
			foreach (var entry in refillObj as Dictionary<string, object>)
			{
				var r = entry.Value as Dictionary<string, object>;
				SetRefill(entry.Key, Ints(r["cost"]), Convert.ToInt32(r["max_count"]));
			}
		}

		// At least one city is required, because the level tables below are sized from city 0's
		// lists.
		var cities = upgrades["Cities"] as List<object>;
		applianceUpgradePerCity = new ApplianceUpgradePerCity[cities.Count];
		ingredientUpgardePerCity = new IngredientUpgradePerCity[cities.Count];
		productUpgradePerCity = new ProductUpgradePerCity[cities.Count];
		exteriorUpgradePerCity = new ExteriorUpgradePerCity[cities.Count];

		for (int c = 0; c < cities.Count; c++)
		{
			var city = cities[c] as Dictionary<string, object>;

			var list = city["Appliances"] as List<object>;
			applianceUpgradePerCity[c] = new ApplianceUpgradePerCity();
			applianceUpgradePerCity[c].applianceUpgrade = new ApplianceUpgrade[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				var e = list[i] as Dictionary<string, object>;
				ApplianceUpgrade a = new ApplianceUpgrade();
				a.applianceName = e["name"].ToString();
				a.unlockLevel = Convert.ToInt32(e["unlock_level"]);
				a.maxUpgradeLevel = Convert.ToInt32(e["max_level"]);
				a.capacity = Ints(e["capacity"]);
				a.preprationTime = Ints(e["preparation_time"]);
				a.upgradeCostCoins = Ints(e["cost_coins"]);
				a.upgradeCostGolds = Ints(e["cost_golds"]);
				a.xpRewarded = Ints(e["xp"]);
				applianceUpgradePerCity[c].applianceUpgrade[i] = a;
			}

			list = city["Ingredients"] as List<object>;
			ingredientUpgardePerCity[c] = new IngredientUpgradePerCity();
			ingredientUpgardePerCity[c].ingredientUpgrade = new IngredientUpgrade[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				var e = list[i] as Dictionary<string, object>;
				IngredientUpgrade a = new IngredientUpgrade();
				a.ingredientName = e["name"].ToString();
				a.ingredientID = Convert.ToInt32(e["id"]);
				a.unlockLevel = Convert.ToInt32(e["unlock_level"]);
				a.maxUpgradeLevel = Convert.ToInt32(e["max_level"]);
				a.price = Ints(e["price"]);
				a.upgradeCostCoins = Ints(e["cost_coins"]);
				a.upgradeCostGolds = Ints(e["cost_golds"]);
				a.xpRewarded = Ints(e["xp"]);
				ingredientUpgardePerCity[c].ingredientUpgrade[i] = a;
			}

			list = city["Products"] as List<object>;
			productUpgradePerCity[c] = new ProductUpgradePerCity();
			productUpgradePerCity[c].productUpgrade = new ProductUpgrade[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				var e = list[i] as Dictionary<string, object>;
				ProductUpgrade a = new ProductUpgrade();
				a.productName = e["name"].ToString();
				a.productID = Convert.ToInt32(e["id"]);
				a.unlockLevel = Convert.ToInt32(e["unlock_level"]);
				a.maxUpgradeLevel = Convert.ToInt32(e["max_level"]);
				a.price = Ints(e["price"]);
				a.upgradeCostCoins = Ints(e["cost_coins"]);
				a.upgradeCostGolds = Ints(e["cost_golds"]);
				a.xpRewarded = Ints(e["xp"]);
				productUpgradePerCity[c].productUpgrade[i] = a;
			}

			list = city["Interior"] as List<object>;
			exteriorUpgradePerCity[c] = new ExteriorUpgradePerCity();
			exteriorUpgradePerCity[c].interiorUpgrade = new InteriorUpgrade[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				var e = list[i] as Dictionary<string, object>;
				InteriorUpgrade a = new InteriorUpgrade();
				a.id = Convert.ToInt32(e["id"]);
				a.name = e["name"].ToString();
				a.maxUpgradeLevel = Convert.ToInt32(e["max_level"]);
				a.upgradeCostCoins = Ints(e["cost_coins"]);
				a.upgradeCostGolds = Ints(e["cost_golds"]);
				a.speedUpCostGems = Ints(e["speedup_gems"]);
				a.xpRewarded = Ints(e["xp"]);
				a.upgradeTime = Ints(e["upgrade_time"]);
				a.customerWaitTime = Floats(e["wait_time"]);
				a.tipValue = Ints(e["tip_value"]);
				a.tipTime = Floats(e["tip_time"]);
				a.extraCustomer = Ints(e["extra_customer"]);
				// Empty until LoadUpgradeLevel copies a saved start date over it.
				a.startDate = "";
				exteriorUpgradePerCity[c].interiorUpgrade[i] = a;
			}
		}

		// Level tables are sized by the biggest city table, so every city fits in its row.
		int maxA = 0, maxP = 0, maxI = 0;
		// Starts at city 1 because only the other cities share the two-dimensional tables. With a
		// single city every width stays 0.
		for (int c = 1; c < cities.Count; c++)
		{
			maxA = Mathf.Max(maxA, applianceUpgradePerCity[c].applianceUpgrade.Length);
			maxP = Mathf.Max(maxP, productUpgradePerCity[c].productUpgrade.Length);
			maxI = Mathf.Max(maxI, ingredientUpgardePerCity[c].ingredientUpgrade.Length);
		}
		applianceUpgradeLevel = new int[applianceUpgradePerCity[0].applianceUpgrade.Length];
		productUpgradeLevel = new int[productUpgradePerCity[0].productUpgrade.Length];
		ingredientUpgradeLevel = new int[ingredientUpgardePerCity[0].ingredientUpgrade.Length];
		interiorUpgradeLevel = new int[exteriorUpgradePerCity[0].interiorUpgrade.Length];
		// One row per city after the first, so a config with one city gives zero-row tables.
		int rows = Mathf.Max(cities.Count - 1, 0);
		newCitiesApplianceUpgradeLevel = new int[rows, maxA];
		newCitiesProductUpgradeLevel = new int[rows, maxP];
		newCitiesIngredientUpgradeLevel = new int[rows, maxI];

		// Must run after the resizing above, since it loops over the new array lengths. Note that
		// it resets every record's level from storage.
		LoadUpgradeLevel();
		// When the component has not woken yet, Start resumes the timers later instead.
		if (instance != null)
		{
			instance.ResumeTimers();
		}
	}

	static void SetRefill(string name, int[] cost, int max)
	{
		// Names not matched by any case are ignored without error.
		switch (name)
		{
			case "SI2": refillCostSI2 = cost; maxSI2 = max; break;
			case "ChocolateTruffle": refillCostChoclateTruffle = cost; maxCountChoclateTruffle = max; break;
			case "Churros": refillCostChurros = cost; maxCountChurros = max; break;
			case "Cookies": refillCostCookies = cost; maxCountCookies = max; break;
			case "AsianPudding": refillCostAsianPudding = cost; maxCountPudding = max; break;
			case "Donuts": refillCostDonuts = cost; maxCountDonuts = max; break;
			case "KeyLime": refillCostBBQ_KeyLime = cost; maxCountKeyLime = max; break;
			case "DanishPastry": refillCostDanishPastry = cost; maxCountDanishPastry = max; break;
			case "Cupcake": refillCostCupcake = cost; maxCountCupcake = max; break;
			case "CakePop": refillCostCakePop = cost; maxCountCakePop = max; break;
			case "FortuneCookies": refillBubbleTeaFortuneCookies = cost; maxCountFortuneCookie = max; break;
			case "CherryTart": refillCostCherryTrat = cost; maxCountCherryTrat = max; break;
			case "BlackForestCake": refillCostBlackForestCake = cost; maxBlackForestCake = max; break;
			case "TresLechesCake": refillCostTresLechesCake = cost; maxTresLechesCake = max; break;
			case "TessaractChurros": refillCostTessaractChurros = cost; maxTessaractChurros = max; break;
		}
	}

	// A value is either a JSON array of numbers or a comma-separated string ("1,2,3").
	static int[] Ints(object value)
	{
		// Values go through Floats and are truncated toward zero, so "2.7" becomes 2 and "-1.5"
		// becomes -1.
		float[] f = Floats(value);
		int[] result = new int[f.Length];
		for (int i = 0; i < f.Length; i++) result[i] = (int)f[i];
		return result;
	}

	static float[] Floats(object value)
	{
		List<object> list = value as List<object>;
		// Anything that is not a JSON array is read through its string form. A single whole number
		// such as 5 becomes [5].
		if (list == null)
		{
			list = new List<object>();
			foreach (string s in value.ToString().Split(','))
			{
				// Blank pieces are dropped, so "1, 2,,3" gives [1, 2, 3] and an empty string gives
				// an empty array.
				if (s.Trim().Length > 0) list.Add(s.Trim());
			}
		}
		float[] result = new float[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			// The invariant culture makes "1.5" parse the same on every device locale.
			result[i] = Convert.ToSingle(list[i], System.Globalization.CultureInfo.InvariantCulture);
		}
		return result;
	}
	#endregion

	#region Levels
	/// <summary>
	/// Loads the bought levels and exterior records from PlayerPrefs into the tables of every city.
	/// </summary>
	public static void LoadUpgradeLevel()
	{
		// Missing keys read as level 0, so a new install starts with everything at level 0.
		for (int i = 0; i < applianceUpgradeLevel.Length; i++) applianceUpgradeLevel[i] = PlayerPrefs.GetInt("applianceUpgradeLevel" + i, 0);
		for (int i = 0; i < productUpgradeLevel.Length; i++) productUpgradeLevel[i] = PlayerPrefs.GetInt("productUpgradeLevel" + i, 0);
		for (int i = 0; i < ingredientUpgradeLevel.Length; i++) ingredientUpgradeLevel[i] = PlayerPrefs.GetInt("ingredientUpgradeLevel" + i, 0);
		// Keys use the row number, which is one less than the city id. For example, city 2,
		// appliance 3 reads "newCitiesApplianceUpgradeLevel1_3".
		for (int c = 0; c < newCitiesApplianceUpgradeLevel.GetLength(0); c++)
		{
			for (int i = 0; i < newCitiesApplianceUpgradeLevel.GetLength(1); i++) newCitiesApplianceUpgradeLevel[c, i] = PlayerPrefs.GetInt("newCitiesApplianceUpgradeLevel" + c + "_" + i, 0);
			for (int i = 0; i < newCitiesProductUpgradeLevel.GetLength(1); i++) newCitiesProductUpgradeLevel[c, i] = PlayerPrefs.GetInt("newCitiesProductUpgradeLevel" + c + "_" + i, 0);
			for (int i = 0; i < newCitiesIngredientUpgradeLevel.GetLength(1); i++) newCitiesIngredientUpgradeLevel[c, i] = PlayerPrefs.GetInt("newCitiesIngredientUpgradeLevel" + c + "_" + i, 0);
		}
		for (int c = 0; c < exteriorUpgradePerCity.Length; c++)
		{
			for (int i = 0; i < exteriorUpgradePerCity[c].interiorUpgrade.Length; i++)
			{
				// Exterior keys use the city id itself, so city 2, item 3 is "interiorUpgrade2_3".
				// An empty result means no record was ever saved.
				string saved = PlayerPrefs.GetString("interiorUpgrade" + c + "_" + i, "");
				if (saved != "")
				{
					// Only the player's progress is taken from the save; costs and bonuses stay
					// as the config gives them.
					InteriorUpgrade s = JsonUtility.FromJson<InteriorUpgrade>(saved);
					InteriorUpgrade iu = exteriorUpgradePerCity[c].interiorUpgrade[i];
					iu.upgradeLevel = s.upgradeLevel;
					iu.isUpgradeStarted = s.isUpgradeStarted;
					iu.startDate = s.startDate;
				}
			}
		}
		// Pushes the freshly loaded arrays into each record's upgradeLevel, so screens reading the
		// records see saved levels.
		UpdateAllUpgradeLevels();
	}

	public static void UpdateAllUpgradeLevels()
	{
		// Assumes the appliance, product and ingredient city arrays have the same length, which
		// holds because ParseUpgradeData builds them together.
		for (int c = 0; c < applianceUpgradePerCity.Length; c++)
		{
			UpdateUpgradeLevelAppliance(c);
			UpdateUpgradeLevelProduct(c);
			UpdateUpgradeLevelIngredients(c);
		}
		// interiorUpgradeLevel mirrors only city 0's exterior levels.
		for (int i = 0; i < interiorUpgradeLevel.Length; i++)
		{
			interiorUpgradeLevel[i] = exteriorUpgradePerCity[0].interiorUpgrade[i].upgradeLevel;
		}
	}

	/// <summary>
	/// Copies the saved appliance levels of a city into its table.
	/// </summary>
	public static void UpdateUpgradeLevelAppliance(int cityID)
	{
		ApplianceUpgrade[] table = applianceUpgradePerCity[cityID].applianceUpgrade;
		for (int i = 0; i < table.Length; i++)
		{
			// For city 0, i stays within applianceUpgradeLevel because that array was sized from
			// this same list. Other cities fit because their rows are as wide as the largest list.
			table[i].upgradeLevel = cityID == 0 ? applianceUpgradeLevel[i] : newCitiesApplianceUpgradeLevel[cityID - 1, i];
		}
	}

	public static void UpdateUpgradeLevelProduct(int cityID)
	{
		ProductUpgrade[] table = productUpgradePerCity[cityID].productUpgrade;
		for (int i = 0; i < table.Length; i++)
		{
			table[i].upgradeLevel = cityID == 0 ? productUpgradeLevel[i] : newCitiesProductUpgradeLevel[cityID - 1, i];
		}
	}

	public static void UpdateUpgradeLevelIngredients(int cityID)
	{
		IngredientUpgrade[] table = ingredientUpgardePerCity[cityID].ingredientUpgrade;
		for (int i = 0; i < table.Length; i++)
		{
			table[i].upgradeLevel = cityID == 0 ? ingredientUpgradeLevel[i] : newCitiesIngredientUpgradeLevel[cityID - 1, i];
		}
	}

	/// <summary>
	/// Saves every bought level of every city, and refreshes the tables from them.
	/// </summary>
	public static void SaveUpgradeLevel()
	{
		// The level arrays are what gets stored. The records' upgradeLevel fields are only copies
		// refreshed at the end of this method.
		for (int i = 0; i < applianceUpgradeLevel.Length; i++) PlayerPrefs.SetInt("applianceUpgradeLevel" + i, applianceUpgradeLevel[i]);
		for (int i = 0; i < productUpgradeLevel.Length; i++) PlayerPrefs.SetInt("productUpgradeLevel" + i, productUpgradeLevel[i]);
		for (int i = 0; i < ingredientUpgradeLevel.Length; i++) PlayerPrefs.SetInt("ingredientUpgradeLevel" + i, ingredientUpgradeLevel[i]);
		for (int c = 0; c < newCitiesApplianceUpgradeLevel.GetLength(0); c++)
		{
			for (int i = 0; i < newCitiesApplianceUpgradeLevel.GetLength(1); i++) PlayerPrefs.SetInt("newCitiesApplianceUpgradeLevel" + c + "_" + i, newCitiesApplianceUpgradeLevel[c, i]);
			for (int i = 0; i < newCitiesProductUpgradeLevel.GetLength(1); i++) PlayerPrefs.SetInt("newCitiesProductUpgradeLevel" + c + "_" + i, newCitiesProductUpgradeLevel[c, i]);
			for (int i = 0; i < newCitiesIngredientUpgradeLevel.GetLength(1); i++) PlayerPrefs.SetInt("newCitiesIngredientUpgradeLevel" + c + "_" + i, newCitiesIngredientUpgradeLevel[c, i]);
		}
		PlayerPrefs.Save();
		// Before any config is parsed the tables are null, and only the writes above take place.
		if (applianceUpgradePerCity != null) UpdateAllUpgradeLevels();
	}

	/// <summary>
	/// Saves one exterior item's record (level, timer) of a city.
	/// </summary>
	public static void SaveSingleObject(int cityID, int index)
	{
		// JsonUtility writes every public field, costs included, but LoadUpgradeLevel reads back
		// only the level, the started flag and the start date.
		PlayerPrefs.SetString("interiorUpgrade" + cityID + "_" + index, JsonUtility.ToJson(exteriorUpgradePerCity[cityID].interiorUpgrade[index]));
		// Keeps the city 0 mirror in step. The index check guards items beyond the mirror's
		// length.
		if (cityID == 0 && index < interiorUpgradeLevel.Length)
		{
			interiorUpgradeLevel[index] = exteriorUpgradePerCity[0].interiorUpgrade[index].upgradeLevel;
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Sets every bought level back to 0 and saves.
	/// </summary>
	public static void ResetUpgradeLevel()
	{
		Array.Clear(applianceUpgradeLevel, 0, applianceUpgradeLevel.Length);
		Array.Clear(productUpgradeLevel, 0, productUpgradeLevel.Length);
		Array.Clear(ingredientUpgradeLevel, 0, ingredientUpgradeLevel.Length);
		// Length of a two-dimensional array counts every element, so each whole table is cleared.
		// Exterior items are reset only by ResetObject.
		Array.Clear(newCitiesApplianceUpgradeLevel, 0, newCitiesApplianceUpgradeLevel.Length);
		Array.Clear(newCitiesProductUpgradeLevel, 0, newCitiesProductUpgradeLevel.Length);
		Array.Clear(newCitiesIngredientUpgradeLevel, 0, newCitiesIngredientUpgradeLevel.Length);
		SaveUpgradeLevel();
	}

	/// <summary>
	/// Sets every exterior item back to level 0 with no timer running, and saves.
	/// </summary>
	public static void ResetObject()
	{
		if (exteriorUpgradePerCity == null) return;
		// Timers are stopped before clearing so none can finish afterwards and raise a level that
		// was just reset.
		if (instance != null) instance.StopAllCoroutines();
		for (int c = 0; c < exteriorUpgradePerCity.Length; c++)
		{
			for (int i = 0; i < exteriorUpgradePerCity[c].interiorUpgrade.Length; i++)
			{
				InteriorUpgrade iu = exteriorUpgradePerCity[c].interiorUpgrade[i];
				iu.upgradeLevel = 0;
				iu.isUpgradeStarted = false;
				iu.startDate = "";
				SaveSingleObject(c, i);
			}
		}
	}
	#endregion

	#region Exterior timers
	/// <summary>
	/// Seconds left on a started exterior upgrade, or -1 when none is running.
	/// </summary>
	public static int CalculateUpgradeRemainingTime(int cityID, int index)
	{
		InteriorUpgrade iu = exteriorUpgradePerCity[cityID].interiorUpgrade[index];
		// Also returns -1 at the top level, where no upgradeTime[level + 1] entry exists to read.
		if (!iu.isUpgradeStarted || iu.upgradeLevel >= iu.maxUpgradeLevel) return -1;
		double passed = (DateTime.Now - Convert.ToDateTime(iu.startDate)).TotalSeconds;
		// For example, upgradeTime[2] = 300 at level 1, started 120.4 s ago: ceil(300 - 120.4) =
		// 180. An overdue timer returns 0, never a negative value.
		int remaining = (int)Math.Ceiling(iu.upgradeTime[iu.upgradeLevel + 1] - passed);
		return remaining < 0 ? 0 : remaining;
	}

	public void StartTimer(int cityID, int index)
	{
		// Each call starts an independent coroutine on this component, so it stops with
		// StopAllCoroutines or when the component is disabled.
		StartCoroutine(UpgradeTimer(cityID, index));
	}

	IEnumerator UpgradeTimer(int cityID, int index)
	{
		// The record reference is taken once, so the loop sees level or flag changes made through
		// the same table entry.
		InteriorUpgrade iu = exteriorUpgradePerCity[cityID].interiorUpgrade[index];
		while (iu.isUpgradeStarted)
		{
			int remaining = CalculateUpgradeRemainingTime(cityID, index);
			// Also covers a timer that ran out while the game was closed: on resume the first tick
			// finishes it at once.
			if (remaining <= 0)
			{
				UpgradeDone(cityID, index);
				yield break;
			}
			// The open exterior screen of this city shows the time left on the item.
			if (ExteriorUpgradeState.instance != null && Global.cityID == cityID && ExteriorUpgradeState.instance.exteriorUpgradeDetails != null)
			{
				ExteriorUpgradeItemsUI item = ExteriorUpgradeState.instance.exteriorUpgradeDetails[0].exteriorUpgradeItems[index];
				int total = iu.upgradeTime[iu.upgradeLevel + 1];
				// With 300 s total and 180 s left the bar shows 1 - 180 / 300 = 0.4. A zero total
				// shows it full.
				if (item.timeProgressBar != null) item.timeProgressBar.fillAmount = total > 0 ? 1f - (float)remaining / total : 1f;
				// TimeSpan's default format shows 180 s as "00:03:00".
				if (item.installTimer != null) item.installTimer.text = TimeSpan.FromSeconds(remaining).ToString();
			}
			yield return new WaitForSeconds(1f);
		}
	}

	/// <summary>
	/// Ends an exterior upgrade: the item reaches its next level, and the record is saved.
	/// </summary>
	public void UpgradeDone(int cityID, int index)
	{
		InteriorUpgrade iu = exteriorUpgradePerCity[cityID].interiorUpgrade[index];
		// Makes a second finish of the same item do nothing, so the level rises only once per
		// purchase.
		if (!iu.isUpgradeStarted) return;
		iu.isUpgradeStarted = false;
		iu.upgradeLevel++;
		iu.startDate = "";
		SaveSingleObject(cityID, index);
		// The screen is refreshed only when it is open on the city whose item finished.
		if (ExteriorUpgradeState.instance != null && Global.cityID == cityID && ExteriorUpgradeState.instance.exteriorUpgradeDetails != null)
		{
			ExteriorUpgradeState.instance.UpdateExteriorItem(index);
		}
	}
	#endregion

	#region Stats
	/// <summary>
	/// Fills the exterior info popup's bars: the city's bonus at the current levels, and with the
	/// selected item one level higher, each as a share of the bonus with every item maxed.
	/// </summary>
	public static void CalculateNextUpgradeValue(int itemSelected)
	{
		// Sums run over the whole city, so the bars show the city's combined bonus, not one
		// item's.
		InteriorUpgrade[] items = exteriorUpgradePerCity[Global.cityID].interiorUpgrade;
		float[] now = new float[4], next = new float[4], max = new float[4];
		for (int i = 0; i < items.Length; i++)
		{
			InteriorUpgrade iu = items[i];
			// An item already at its top level gives a next value equal to the present one.
			int nextLevel = (i == itemSelected) ? Mathf.Min(iu.upgradeLevel + 1, iu.maxUpgradeLevel) : iu.upgradeLevel;
			AddBonus(now, iu, iu.upgradeLevel);
			AddBonus(next, iu, nextLevel);
			// Reads every bonus array at maxUpgradeLevel, so that index must exist in all four
			// arrays.
			AddBonus(max, iu, iu.maxUpgradeLevel);
		}
		currentExtraCustomerProgress = Share(now[0], max[0]); nextExtraCustomerProgress = Share(next[0], max[0]);
		currentWaitTimeProgress = Share(now[1], max[1]); nextWaitTimeProgress = Share(next[1], max[1]);
		currentTipAmountProgress = Share(now[2], max[2]); nextTipAmountProgress = Share(next[2], max[2]);
		currentTipTimeProgress = Share(now[3], max[3]); nextTipTimeProgress = Share(next[3], max[3]);
	}

	static void AddBonus(float[] sum, InteriorUpgrade iu, int level)
	{
		// Slots 0 to 3 are extra customers, wait time, tip value and tip time, matching the order
		// of the assignments in CalculateNextUpgradeValue.
		sum[0] += iu.extraCustomer[level];
		sum[1] += iu.customerWaitTime[level];
		sum[2] += iu.tipValue[level];
		sum[3] += iu.tipTime[level];
	}

	static float Share(float value, float max)
	{
		// A zero or negative maximum gives 0 rather than dividing by zero. Results are clamped to
		// the range 0 to 1.
		return max > 0 ? Mathf.Clamp01(value / max) : 0f;
	}

	/// <summary>
	/// Share of all exterior upgrade levels of the current city that are bought.
	/// </summary>
	public static void CalculateProgressForAll()
	{
		int level = 0, max = 0;
		foreach (InteriorUpgrade iu in exteriorUpgradePerCity[Global.cityID].interiorUpgrade)
		{
			level += iu.upgradeLevel;
			max += iu.maxUpgradeLevel;
		}
		// For example, items at levels 2 and 1 with tops of 5 and 5 give 3 / 10 = 0.3.
		interiorCurrentUpgradeProgress = Share(level, max);
	}

	/// <summary>
	/// Kitchen stats of the current city: share of ingredient and product levels bought (food),
	/// price raised so far against the top raise, and appliance preparation time saved.
	/// </summary>
	public static void CalculateUpgradeAffected()
	{
		int c = Global.cityID;
		int level = 0, max = 0;
		float price = 0, maxPrice = 0, timeSaved = 0, maxTimeSaved = 0;
		foreach (IngredientUpgrade iu in ingredientUpgardePerCity[c].ingredientUpgrade)
		{
			level += iu.upgradeLevel; max += iu.maxUpgradeLevel;
			// Price gain is measured from the base price. With prices {10, 12, 15, 20} at level 2
			// the gain is 15 - 10 = 5 out of a top gain of 10. Min keeps a level past the array's
			// end on its last entry.
			if (iu.price.Length > 0) { price += iu.price[Mathf.Min(iu.upgradeLevel, iu.price.Length - 1)] - iu.price[0]; maxPrice += iu.price[iu.price.Length - 1] - iu.price[0]; }
		}
		foreach (ProductUpgrade pu in productUpgradePerCity[c].productUpgrade)
		{
			level += pu.upgradeLevel; max += pu.maxUpgradeLevel;
			if (pu.price.Length > 0) { price += pu.price[Mathf.Min(pu.upgradeLevel, pu.price.Length - 1)] - pu.price[0]; maxPrice += pu.price[pu.price.Length - 1] - pu.price[0]; }
		}
		foreach (ApplianceUpgrade au in applianceUpgradePerCity[c].applianceUpgrade)
		{
			if (au.preprationTime.Length > 0)
			{
				// With preparation times {30, 25, 20} at level 1, 5 s are saved out of a possible
				// 10.
				timeSaved += au.preprationTime[0] - au.preprationTime[Mathf.Min(au.upgradeLevel, au.preprationTime.Length - 1)];
				maxTimeSaved += au.preprationTime[0] - au.preprationTime[au.preprationTime.Length - 1];
			}
		}
		currentFoodUpgradeProgress = Share(level, max);
		currentPriceIncreasedProgress = Share(price, maxPrice);
		currentTimeDecreasedProgress = Share(timeSaved, maxTimeSaved);
	}
	#endregion
}
