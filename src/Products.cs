using System;
using System.Collections.Generic;

/// <summary>
/// Fixed XP and base prices of the products that have no upgrade price table, from the game
/// config's "ProductDetails" object (field name to value).
/// </summary>
public class Products
{
	public static int AppetizerXP, BaloonXP, ChickenWingsXP, CiderXP, CrumpetXP, CupsXP, LolipopXP, PeachIcedTeaXP, PopcornXP, PretzelXP, Space_neutronZingXP, Space_spaceKababXP, asianDumplingXP, asianGreenTeaXP, bbqLollipopXP, bbqMugXP, bbqcapXP, bbqcottonCandyXP, breakfastOrangeJuiceXP, breakfastPancakeXP, cornXP, cucumberFrescaXP, forestBerrySmoothieXP, hotChocolateXP, mainBeverageXP, pineappleFrescaXP, roseSmoothieXP, sandwichColaXP, sandwichSoupXP, smoothieXP, spearmintSmoothieXP, tamarindFrescaXP, waffleRedvelvetChocolateXP, waffleXP, waffletChocolate_MilkShakeXP, waffletValinal_MilkShakeXP, watermelonFrescaXP;
	public static int ChocolateTruffleBasePrice, Space_tessaractChurrosBasePrice, asianPuddingBasePrice, churrosBasePrice, donutBasePrice, sandwichCookiesBasePrice;

	public static void ParseProductDetails(string jsonString)
	{
		var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		foreach (var entry in dict["ProductDetails"] as Dictionary<string, object>)
		{
			var field = typeof(Products).GetField(entry.Key);
			if (field != null)
			{
				field.SetValue(null, Convert.ToInt32(entry.Value));
			}
		}
	}
}

/// <summary>
/// XP of every ingredient by ingredient id, from the game config's "IngredientDetails" object
/// ("xp": list or comma-separated, index = ingredient id); and the Waffle street ingredient ids (57-65, the
/// id less 57 being the ingredient's place in the city's upgrade table, as WaffleKitchenManager reads them).
/// </summary>
public class Ingredients
{
	public const int Waffle = 57;
	public const int ChocolateSyrup = 58;
	public const int StrawberrySyrup = 62;
	public const int MappleSyrup = 63;
	public const int Icecream = 64;
	public const int BlueberrySyrup = 65;

	public static int[] IngredientXP = new int[100];

	public static void ParseIngredientDetails(string jsonString)
	{
		var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		var details = dict["IngredientDetails"] as Dictionary<string, object>;
		List<object> list = details["xp"] as List<object>;
		if (list == null)
		{
			list = new List<object>(details["xp"].ToString().Split(','));
		}
		IngredientXP = new int[Math.Max(list.Count, IngredientXP.Length)];
		for (int i = 0; i < list.Count; i++)
		{
			IngredientXP[i] = Convert.ToInt32(list[i]);
		}
	}
}
