using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pan that cooks what is put in it: startNow begins cooking, after the appliance's
/// preparation time the dish is cooked, and after the city's burn time more it burns (left there
/// a minute more, it sets leaveBurntMealMoreThanAMinute). The dish is the pan's first child; its
/// name tells the kitchen what is in the pan
/// ("...Cooking", then "..._Cooked...", then "..._Burn...").
/// </summary>
public class FryingPanDetails : MonoBehaviour
{
	/// <summary>
	/// Seconds a cooked dish waits in the pan before it burns, by city id.
	/// </summary>
	public static float[] dishBurnTime = new float[0];

	public bool isEmpty = true;
	public bool isUnlocked = true;
	/// <summary>
	/// While the dish is held by the player it neither cooks nor burns.
	/// </summary>
	public bool isIngredientInHand;

	private int state;		// 0 empty, 1 cooking, 2 cooked, 3 burnt
	private float timer;

	public bool IsEmpty
	{
		get { return isEmpty; }
		set { isEmpty = value; }
	}

	public bool IsUnlocked
	{
		get { return isUnlocked; }
		set { isUnlocked = value; }
	}

	/// <summary>
	/// Reads "DishBurnTime" of the game config: burn seconds by city id (list or comma-separated).
	/// </summary>
	public static void ParseDishBurnTime(string jsonString)
	{
		var dict = MiniJSON.Json.Deserialize(jsonString) as Dictionary<string, object>;
		List<object> list = dict["DishBurnTime"] as List<object>;
		if (list == null)
		{
			list = new List<object>(dict["DishBurnTime"].ToString().Split(','));
		}
		dishBurnTime = new float[list.Count];
		for (int i = 0; i < list.Count; i++)
		{
			dishBurnTime[i] = Convert.ToSingle(list[i], System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	public void startNow()
	{
		state = 1;
		timer = 0;
		isEmpty = false;
		isIngredientInHand = false;
	}

	void Update()
	{
		if (state == 0 || isIngredientInHand)
		{
			return;
		}
		timer += Time.deltaTime;
		if (state == 1 && timer >= CookingTime())
		{
			state = 2;
			timer = 0;
			SetDish(false);
		}
		else if (state == 2 && Global.cityID < dishBurnTime.Length && timer >= dishBurnTime[Global.cityID])
		{
			state = 3;
			timer = 0;
			SetDish(true);
			Global.totalNoOfDishesBurned++;
			Global.isDishBurned = true;
		}
		// A burnt dish left in its pan over a minute earns the achievement of that name.
		else if (state == 3 && timer >= 60f)
		{
			Global.leaveBurntMealMoreThanAMinute = true;
		}
	}

	// Tapas street's tapas: the appliance that cooks each (its pans) and its ingredient.
	static readonly string[] tapas = { "Calamari", "PatatasBravas", "Chorizo", "PadronPepper" };
	static readonly int[] tapasAppliance = { 0, 1, 7, 10 };
	static readonly int[] tapasIngredient = { 0, 1, 4, 5 };

	static int Tapa(string dish)
	{
		return System.Array.FindIndex(tapas, t => dish.StartsWith(t));
	}

	// The appliance that cooks the dish, by city: pasta street red sauce 1, white sauce 5; Tex-Mex quesadilla 1, chicken
	// steak 5, chimichanga 6; sandwich street's grills ("Item") 1; Asian street tofu 1, fish 2, steak 3; BBQ street's
	// pork chop 0; breakfast street's egg 1, bacon 5, sausage 7; alpine street's sausage 0, rosti 5; tapas street's as
	// tapasAppliance; space street's star steak 1, grilled space crab 5, astro burrito 6; cod 3.
	ApplianceUpgrade Appliance()
	{
		string dish = transform.GetChild(0).name;
		int index = 3;
		switch (Global.cityID)
		{
			case 0: index = dish.StartsWith("Ingredient5") ? 5 : (dish.StartsWith("Ingredient1") ? 1 : 3); break;
			case 2: index = dish.StartsWith("Quesadilla") ? 1 : (dish.StartsWith("ChickenSteak") ? 5 : 6); break;
			case 4: index = dish.Equals("Item") ? 1 : 3; break;
			case 5: index = dish.StartsWith("Tofu") ? 1 : (dish.StartsWith("Fish") ? 2 : 3); break;
			case 6: index = dish.StartsWith("PorkChop") ? 0 : 3; break;
			case 7: index = dish.StartsWith("Egg") ? 1 : (dish.StartsWith("Bacon") ? 5 : 7); break;
			case 12: index = dish.StartsWith("Rosti") ? 5 : 0; break;
			case 13: index = Tapa(dish) >= 0 ? tapasAppliance[Tapa(dish)] : 3; break;
			case 14: index = dish.StartsWith("StarSteak") ? 1 : (dish.StartsWith("GrilledSpaceCrab") ? 5 : 6); break;
		}
		return UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[index];
	}

	float CookingTime()
	{
		ApplianceUpgrade app = Appliance();
		return app.preprationTime[app.upgradeLevel];
	}

	/// <summary>
	/// Renames the dish and swaps its sprite to cooked or burnt.
	/// </summary>
	void SetDish(bool burnt)
	{
		Transform dish = transform.GetChild(0);
		IngredientUpgrade[] ing = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade;
		if (dish.name.StartsWith("Ingredient1"))
		{
			int lvl = ing[1].upgradeLevel;
			dish.name = (burnt ? "Ingredient1_Burn" : "Ingredient1_Cooked") + lvl;
			dish.Find("RedSauce").GetComponent<SpriteRenderer>().sprite = burnt ? KitchenManager.instance.redSauceBurnt[lvl] : KitchenManager.instance.redSauceCooked[lvl];
			// The tutorial's wait for the sauce ends when it is cooked: the next hint asks to pour it.
			if (!burnt && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.sauceWillNeedSomeTimeMsg)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.sauceWillNeedSomeTimeMsg);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapNPourRedSauceMsg);
			}
		}
		else if (dish.name.StartsWith("Ingredient5"))
		{
			int lvl = ing[5].upgradeLevel;
			dish.name = (burnt ? "Ingredient5_Burn" : "Ingredient5_Cooked") + lvl + "_" + UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5].upgradeLevel;
			dish.Find("WhiteSauce").GetComponent<SpriteRenderer>().sprite = burnt ? KitchenManager.instance.whiteSauceBurnt[lvl] : KitchenManager.instance.whiteSauceCooked[lvl];
		}
		else if (dish.name.StartsWith("PorkChop"))
		{
			// Pork chop: the cooked or burnt sprite of the pork chop ingredient's level.
			int lvl = ing[0].upgradeLevel;
			dish.name = burnt ? "PorkChop_Burnt" : "PorkChopCooked";
			dish.GetComponent<SpriteRenderer>().sprite = burnt ? BBQKitchenManager.instance.porkChopsSpritesBurnt[lvl] : BBQKitchenManager.instance.porkChopsSpritesCooked[lvl];
			// The tutorial's wait for the pork chop ends when it is grilled: the next hint asks for a plate.
			if (!burnt && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.porkChopCooking)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.porkChopCooking);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnPlate);
			}
		}
		else if (Global.cityID == 5)
		{
			// Asian street: the dish keeps its name ("TofuCooking" becomes "Tofu", then "Tofu_Burnt"; so do
			// "Fish" and "Steak"); sprite 0 raw, 1 cooked, 2 burnt of that ingredient's level.
			string name = dish.name.Replace("Cooking", "");
			int row = name == "Tofu" ? 0 : (name == "Fish" ? 1 : 2);
			AsianKitchenManager km = AsianKitchenManager.instance;
			FryingPanIngredientsCombinations[] combination = row == 0 ? km.fryingPanTofuCombination : (row == 1 ? km.fryingPanFishCombination : km.fryingPanSteakCombination);
			dish.name = burnt ? name + "_Burnt" : name;
			dish.GetComponent<SpriteRenderer>().sprite = combination[ing[row].upgradeLevel].sprite[burnt ? 2 : 1];
		}
		else if (Global.cityID == 7)
		{
			// Breakfast street: sprite 0 raw, 1 fried, 2 burnt of the egg's, bacon's or sausage's combination at its
			// ingredient's level (ingredients 0, 3 and 4).
			BreakfastKitchenManager km = BreakfastKitchenManager.instance;
			string kind = dish.name.StartsWith("Egg") ? "Egg" : (dish.name.StartsWith("Bacon") ? "Bacon" : "Sausage");
			FryingPanIngredientsCombinations[] combination = kind == "Egg" ? km.fryingPanEggCombination : (kind == "Bacon" ? km.fryingPanBaconCombination : km.fryingPanSausageCombination);
			int lvl = ing[kind == "Egg" ? 0 : (kind == "Bacon" ? 3 : 4)].upgradeLevel;
			dish.name = kind + (burnt ? "_Burnt" : "Cooked");
			dish.GetComponent<SpriteRenderer>().sprite = combination[lvl].sprite[burnt ? 2 : 1];
		}
		else if (Global.cityID == 2)
		{
			// Tex-Mex: the dish keeps its row's name ("QuesadillaCooking" becomes "Quesadilla", then
			// "Quesadilla_Burnt"); sprite 0 raw, 1 cooked, 2 burnt of that ingredient's level.
			string name = dish.name.Replace("Cooking", "");
			int row = name == "Quesadilla" ? 0 : (name == "ChickenSteak" ? 1 : 2);
			MaxiconKitchenManager km = MaxiconKitchenManager.instance;
			FryingPanIngredientsCombinations[] combination = row == 0 ? km.fryingPanQuesadillaCombination : (row == 1 ? km.fryingPanChickenSteakCombination : km.fryingPanChickenChimichangaCombination);
			dish.name = burnt ? name + "_Burnt" : name;
			dish.GetComponent<SpriteRenderer>().sprite = combination[ing[row].upgradeLevel].sprite[burnt ? 2 : 1];
		}
		else if (Tapa(dish.name) >= 0)
		{
			// A tapa: sprite 0 raw, 1 cooked, 2 burnt of its ingredient's level.
			int t = Tapa(dish.name);
			TapasKitchenManager km = TapasKitchenManager.instance;
			FryingPanIngredientsCombinations[] sprites = t == 0 ? km.fryingPanCalamariCombination : (t == 1 ? km.fryingPanPatatasBravasCombination
				: (t == 2 ? km.fryingPanChickenChorizoCombination : km.fryingPanPadronPepperCombination));
			dish.name = tapas[t] + (burnt ? "_Burnt" : "Cooked");
			dish.GetComponent<SpriteRenderer>().sprite = sprites[ing[tapasIngredient[t]].upgradeLevel].sprite[burnt ? 2 : 1];
		}
		else if (Global.cityID == 14)
		{
			// Space street: "StarSteakCooking" becomes "StarSteak" and the star steak's level ("StarSteak0"), then
			// "StarSteak0_Burnt"; so do "GrilledSpaceCrab" and "AstroBurrito". Sprite 0 raw, 1 cooked, 2 burnt.
			string name = dish.name.Replace("Cooking", "");
			int row = name.StartsWith("StarSteak") ? 0 : (name.StartsWith("GrilledSpaceCrab") ? 1 : 2);
			SpaceStreetKitchenManager km = SpaceStreetKitchenManager.instance;
			FryingPanIngredientsCombinations[] combination = row == 0 ? km.fryingPanStarSteakCombination : (row == 1 ? km.fryingPanGrilledSpaceCrabCombination : km.fryingPanAstroBurritoCombination);
			if (!burnt)
			{
				name += ing[row].upgradeLevel;
			}
			dish.name = burnt ? name + "_Burnt" : name;
			dish.GetComponent<SpriteRenderer>().sprite = combination[ing[row].upgradeLevel].sprite[burnt ? 2 : 1];
			// The tutorial's wait for the star steak ends when it is cooked: the next hint asks for a plate.
			if (!burnt && row == 0 && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.waitForStarSteakToCook)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.waitForStarSteakToCook);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.tapOnSpacePlate);
			}
		}
		else if (dish.name.Equals("Item"))
		{
			// A sandwich on the grill: toasted it is ready to serve, burnt it is served to no one.
			dish.GetComponent<ProductManager>().isItemPrepared = !burnt;
			SandwichKitchenManager.instance.ShowSandwichLayers(dish, burnt);
		}
		else if (Global.cityID == 12)
		{
			// Alpine street: sprite 0 raw, 1 cooked, 2 burnt of the sausage's or rosti's combination at its ingredient's
			// level (ingredients 0 and 6).
			AlpineKitchenManager km = AlpineKitchenManager.instance;
			string kind = dish.name.StartsWith("Rosti") ? "Rosti" : "Sausage";
			FryingPanIngredientsCombinations[] combination = kind == "Rosti" ? km.fryingPanRostiCombination : km.fryingPanSausageCombination;
			dish.name = kind + (burnt ? "_Burnt" : "Cooked");
			dish.GetComponent<SpriteRenderer>().sprite = combination[ing[kind == "Rosti" ? 6 : 0].upgradeLevel].sprite[burnt ? 2 : 1];
			// The bratwurst tutorial's wait for the sausage ends when it is roasted: the next hint asks for a plate. The
			// rosti tutorial's ends when the rosti is fried: the next hint asks for the cheese.
			if (!burnt && kind == "Sausage" && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitUntilItIsRoasted)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WaitUntilItIsRoasted);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapHereOnPlate);
			}
			else if (!burnt && kind == "Rosti" && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.ItWillBeCookedInFewSeconds)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.ItWillBeCookedInFewSeconds);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.GratedPotatoIsReadyNowWeCanPutCheese);
			}
		}
		else
		{
			// Cod: sprite 0 raw, 1 cooked, 2 burnt of the cod ingredient's level.
			dish.name = burnt ? "Cod_Burnt" : "CodCooked";
			dish.GetComponent<SpriteRenderer>().sprite = FishAndChipsKitchenManager.instance.fryingPanCodCombination[ing[1].upgradeLevel].sprite[burnt ? 2 : 1];
			// The tutorial's wait for the cod ends when it is fried: the next hint asks for a plate.
			if (!burnt && OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitForFryCod)
			{
				OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WaitForFryCod);
				OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapOnPlateFishAndChips);
			}
		}
		SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
	}

	/// <summary>
	/// The dish was used or thrown away: the pan is empty again.
	/// </summary>
	public void ResetAfterPuttingInRightPlace()
	{
		state = 0;
		timer = 0;
		isEmpty = true;
		isIngredientInHand = false;
		transform.GetChild(0).gameObject.SetActive(false);
		enabled = false;
	}

	/// <summary>
	/// The dish was dropped where it does not fit: it stays in the pan and goes on from where it was.
	/// </summary>
	public void ResetAfterPuttingInWrongPlace()
	{
		isIngredientInHand = false;
	}
}
