/*
 * Runs an oven station that bakes pretzels. Start shows the appliance model for the current city's
 * upgrade level, with its raw-dough children hidden and the oven open. StartingPretzelOven starts
 * PreparePretzel only while canStartpretzelOven is true, and the coroutine clears that flag before
 * its first yield, so only one bake runs at a time. While baking, the oven shows closed, the raw
 * pretzels appear, and GlowPretzelOven pulses the glow until ismaking goes false. After the
 * upgrade's preparation time plus 0.35 s, the oven reopens, the raw pretzels are hidden, and empty
 * output slots up to the upgrade's capacity become sellable products.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PretzelOvenMaker : MonoBehaviour
{
	private static PretzelOvenMaker _instance;
	/// <summary>
	/// Indexed by appliance level minus one, with levels 0 and 1 both using element 0; for example,
	/// level 3 shows element 2.
	/// </summary>
	public GameObject[] pretzelOvenMakerUpgrade;

	public GameObject pretzelOvenOpen;
	public GameObject pretzelOvenClose;
	public GameObject ovenGlow;
	/// <summary>
	/// Output slots, each with child 0 carrying ProductDetails and a BoxCollider; a bake fills at
	/// most the first capacity entries.
	/// </summary>
	public GameObject[] pretzel;
	bool fadeIn;
	bool fadeOut;
	bool ismaking;

	/// <summary>
	/// Indexed by the product upgrade level, so it needs an entry for every level that can be
	/// reached.
	/// </summary>
	public Sprite[] pretzelSprite;

	public string[] pretzelSpriteName ;
    public bool canStartpretzelOven = true;

	public static PretzelOvenMaker instance
	{
		get
		{
			if (_instance == null)
			{
				// Lazy lookup covers callers that run before this object's Awake has registered
				// it.
				_instance = GameObject.FindObjectOfType<PretzelOvenMaker>();
			}

			return _instance;
		}
	}

	void Awake()
	{
		// Keeps the first registered instance; a later one does not replace it.
		if (_instance == null)
		{
			_instance = this;
		}
	}
	// Use this for initialization
	void Start()
	{
		canStartpretzelOven = true;
		ChangeSpriteAccordingToUpgrade();
	}

	public void ChangeSpriteAccordingToUpgrade()
	{
		// Updates the sprite on every slot, filled or not, so existing items match the current
		// product level.
		for (int i = 0; i < pretzel.Length; i++)
		{
				pretzel[i].GetComponent<SpriteRenderer>().sprite = pretzelSprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];
		}

		int applianceLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

		if (applianceLevel <= 1)
		{
			pretzelOvenMakerUpgrade[0].SetActive(true);

			// Raw dough stays hidden at rest; PreparePretzel shows it only while baking.
			for (int i = 0; i < pretzelOvenMakerUpgrade[0].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[0].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[0].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			pretzelOvenMakerUpgrade[applianceLevel - 1].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[applianceLevel - 1].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[applianceLevel - 1].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[applianceLevel - 1].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		pretzelOvenOpen.SetActive(true);
		pretzelOvenClose.SetActive(false);
		ovenGlow.SetActive(false);

	}

	public void StartingPretzelOven()
	{
		if (canStartpretzelOven == true)
		{
			StartCoroutine(PreparePretzel());
		}
	}

	IEnumerator PreparePretzel()
	{
		// Keeps the glow's colour channels and sets alpha to 0.5 before the pulse loop takes over.
		ovenGlow.GetComponent<SpriteRenderer>().color = new Color(ovenGlow.GetComponent<SpriteRenderer>().color.r, ovenGlow.GetComponent<SpriteRenderer>().color.g, ovenGlow.GetComponent<SpriteRenderer>().color.b, 0.5f);

		ismaking = true;
		canStartpretzelOven = false;
		pretzelOvenOpen.SetActive(false);
		pretzelOvenClose.SetActive(true);
		SetBlenderOnLight();

		// Must start after ismaking is set, because the glow loop exits as soon as that flag is
		// false.
		StartCoroutine(GlowPretzelOven());

		int upgradelevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

		if (upgradelevel <= 1)
		{
			pretzelOvenMakerUpgrade[0].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[0].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[0].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[0].transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			pretzelOvenMakerUpgrade[upgradelevel - 1].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[upgradelevel - 1].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[upgradelevel - 1].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[upgradelevel - 1].transform.GetChild(i).gameObject.SetActive(true);
				}
			}
		}

		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4];

		// Capacity and preparation time both come from the appliance's current upgrade level.
		int capacity = au.capacity[au.upgradeLevel];

		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_CANDYFLOSS_MAKING);
		}

		float makingTime = au.preprationTime[au.upgradeLevel];

		// The total bake lasts makingTime plus the 0.35 s pause before the oven reopens.
		yield return new WaitForSeconds(makingTime);
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
		}
		yield return new WaitForSeconds(0.35f);

		canStartpretzelOven = true;
		pretzelOvenOpen.SetActive(true);
		pretzelOvenClose.SetActive(false);
		SetBlenderOffLight();
		// The glow coroutine sees this on its next 0.1 s tick, leaves its loop and hides the glow.
		ismaking = false;
		ProductUpgrade iu = UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3];
		int activechild = 0;

		// Read again after the wait, so an upgrade made during baking clears the raw dough on the
		// model now shown.
		int upgradelevel2 = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

		if (upgradelevel2 <= 1)
		{
			pretzelOvenMakerUpgrade[0].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[0].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[0].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[0].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			pretzelOvenMakerUpgrade[upgradelevel2 - 1].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[upgradelevel2 - 1].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[upgradelevel2 - 1].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[upgradelevel2 - 1].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

		// Capacity must not exceed pretzel.Length. For example, with capacity 3 and slots 0 and 2
		// still holding items, only slot 1 is filled.
		for (int i = 0; i < capacity; i++)
		{

			// A slot counts as empty if it is inactive or its renderer is off; occupied slots keep
			// their item.
			if (pretzel[i].activeSelf == false || pretzel[i].GetComponent<SpriteRenderer>().enabled == false)
			{
				pretzel[i].transform.GetChild(0).gameObject.SetActive(true);
				pretzel[i].transform.GetChild(0).gameObject.GetComponent<BoxCollider>().enabled = true;


				pretzel[i].SetActive(true);
				pretzel[i].GetComponent<SpriteRenderer>().enabled = true;




				pretzel[i].GetComponent<SpriteRenderer>().sprite = pretzelSprite[UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade[3].upgradeLevel];

				pretzel[i].transform.GetChild(0).GetComponent<ProductDetails>().ID = 528;
				pretzel[i].transform.GetChild(0).GetComponent<ProductDetails>().isPreparedItem = true;
				// The price follows the product upgrade level, not the appliance level.
				pretzel[i].transform.GetChild(0).GetComponent<ProductDetails>().price = iu.price[iu.upgradeLevel];
				pretzel[i].transform.GetChild(0).GetComponent<ProductDetails>().XP = Products.PretzelXP;
				pretzel[i].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
				Debug.LogError("COOK");
				// Raises one Cook quest event for each slot filled, so a bake that finds every
				// slot occupied raises none.
				DailyQuestManager.OnEventForQuest(GetComponent<ProductManager>(), e_Quest_Type.Cook);
			}
		}
		canStartpretzelOven = true;
	}

	void SetBlenderOnLight()
	{
	}

	void SetBlenderOffLight()
	{

		ovenGlow.SetActive(false);

		ovenGlow.SetActive(false);
	}
	/// <summary>
	/// Hides only the raw dough; it leaves the open/closed state, the glow and the output slots as
	/// they are.
	/// </summary>
	public void ResetpretzelOven()
	{
		int applianceLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[4].upgradeLevel;

		if (applianceLevel <= 1)
		{
			pretzelOvenMakerUpgrade[0].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[0].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[0].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[0].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			pretzelOvenMakerUpgrade[applianceLevel - 1].SetActive(true);

			for (int i = 0; i < pretzelOvenMakerUpgrade[applianceLevel - 1].transform.childCount; i++)
			{
				if (pretzelOvenMakerUpgrade[applianceLevel - 1].transform.GetChild(i).name == "Raw_Pretzel")
				{
					pretzelOvenMakerUpgrade[applianceLevel - 1].transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
	}

	IEnumerator GlowPretzelOven()
	{
		fadeOut = true;
		ovenGlow.SetActive(true);
		// Alpha is tracked locally from 0.2, so the first tick replaces the 0.5 set in
		// PreparePretzel with 0.3.
		float alpha = 0.2f;

		float speed = 0.1f;
		while (ismaking)
		{
			yield return new WaitForSeconds(0.1f);
			// Alpha rises by 0.1 each tick until it reaches 0.8, then falls until it reaches 0.3,
			// and the cycle repeats while baking.
			if (fadeOut)
			{
				if (ovenGlow.GetComponent<SpriteRenderer>().color.a < 0.8f)
				{
					ovenGlow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha = alpha + speed);
				}
				else
				{
					fadeOut = false;
					fadeIn = true;
				}

			}
			else if (fadeIn)
			{
				if (ovenGlow.GetComponent<SpriteRenderer>().color.a > 0.3f)
				{
					ovenGlow.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha = alpha - speed);
				}
				else
				{
					fadeOut = true;
					fadeIn = false;
				}
			}
		}
		fadeIn = false;
		fadeOut = false;
		ovenGlow.gameObject.SetActive(false);
		StopCoroutine(GlowPretzelOven());
	}
}
