using System.Collections;
using UnityEngine;

/// <summary>
/// Pans of the pasta street auto cooker; each pan's first child is the dish.
/// </summary>
[System.Serializable]
public class AutoCookerPan
{
	public Transform redSaucePan;
	public Transform whiteSaucePan;
}

[System.Serializable]
public class AutoCookerPanTexMex
{
	public Transform quesadillaPan;
	public Transform chickenSteakPan;
	public Transform chimichangaPan;
}

[System.Serializable]
public class AutoCookerPanAsian
{
	public Transform tofuPan;
	public Transform fishPan;
	public Transform steakPan;
}

[System.Serializable]
public class AutoCookerPanBreakfast
{
	public Transform eggPan;
	public Transform baconPan;
	public Transform sausagePan;
}

[System.Serializable]
public class AutoCookerPanSpaceStreet
{
	public Transform starSteakPan;
	public Transform grilledSpaceCrabPan;
	public Transform astroBurritoPan;
}

/// <summary>
/// The bought auto cooker of a city: it cooks its pans by itself, never burns them, and starts a
/// pan again once its dish has been used (ResetAfterPuttingOnRightPlace). A pan's dish (child 0)
/// is hidden while it cooks and shown when it is done.
/// </summary>
public class AutoCookerManager : MonoBehaviour
{
	public static AutoCookerManager instance;

	public AutoCookerPan autoCookerPan;
	public AutoCookerPanTexMex autoCookerPanTexMex;
	public AutoCookerPanAsian autoCookerPanAsian;
	public AutoCookerPanBreakfast autoCookerPanBreakfaast;
	public AutoCookerPanSpaceStreet autoCookerPanSpaceStreet;
	/// <summary>
	/// Alpine street sausage makers, and the roller that turns while they work.
	/// </summary>
	public Transform[] alpineSausagePans;
	public Animator roller;
	/// <summary>
	/// Seconds to cook a dish.
	/// </summary>
	public float cookingTime = 5f;

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// The pans of the current city, by index.
	/// </summary>
	Transform[] Pans()
	{
		switch (Global.cityID)
		{
			case 0: return new Transform[] { autoCookerPan.redSaucePan, autoCookerPan.whiteSaucePan };
			case 2: return new Transform[] { autoCookerPanTexMex.quesadillaPan, autoCookerPanTexMex.chickenSteakPan, autoCookerPanTexMex.chimichangaPan };
			case 5: return new Transform[] { autoCookerPanAsian.tofuPan, autoCookerPanAsian.fishPan, autoCookerPanAsian.steakPan };
			case 7: return new Transform[] { autoCookerPanBreakfaast.eggPan, autoCookerPanBreakfaast.baconPan, autoCookerPanBreakfaast.sausagePan };
			case 12: return alpineSausagePans;
			case 14: return new Transform[] { autoCookerPanSpaceStreet.starSteakPan, autoCookerPanSpaceStreet.grilledSpaceCrabPan, autoCookerPanSpaceStreet.astroBurritoPan };
			default: return new Transform[0];
		}
	}

	/// <summary>
	/// Starts every pan of the city.
	/// </summary>
	public void StartBoth()
	{
		Transform[] pans = Pans();
		for (int i = 0; i < pans.Length; i++)
		{
			StartCoroutine(Cook(pans[i], i));
		}
	}

	public void StartAlpineSausage(int index)
	{
		StartCoroutine(Cook(alpineSausagePans[index], index));
	}

	public void StartAnimForRoller()
	{
		if (roller != null)
		{
			roller.enabled = true;
		}
	}

	/// <summary>
	/// The dish of pan index was used: the pan cooks again.
	/// </summary>
	public void ResetAfterPuttingOnRightPlace(int index)
	{
		Transform[] pans = Pans();
		if (index < pans.Length && pans[index] != null)
		{
			StartCoroutine(Cook(pans[index], index));
		}
	}

	IEnumerator Cook(Transform pan, int index)
	{
		if (pan == null)
		{
			yield break;
		}
		Transform dish = pan.GetChild(0);
		dish.gameObject.SetActive(false);
		yield return new WaitForSeconds(cookingTime);
		// The pasta street dishes are matched by names that carry the upgrade levels.
		if (Global.cityID == 0)
		{
			IngredientUpgrade[] ing = UpgradeManager.ingredientUpgardePerCity[0].ingredientUpgrade;
			dish.name = index == 0 ? "Ingredient1_Cooked" + ing[1].upgradeLevel
				: "Ingredient5_Cooked" + ing[5].upgradeLevel + "_" + UpgradeManager.applianceUpgradePerCity[0].applianceUpgrade[5].upgradeLevel;
		}
		dish.gameObject.SetActive(true);
		if (dish.GetComponent<SpriteRenderer>() != null)
		{
			dish.GetComponent<SpriteRenderer>().enabled = true;
		}
	}
}
