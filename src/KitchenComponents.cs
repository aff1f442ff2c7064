using UnityEngine;

/// <summary>
/// Sale data of one ingredient object: its id, price and XP.
/// </summary>
public class IngredientDetails : MonoBehaviour
{
	public int ID;
	public int price;
	public int XP;
}

/// <summary>
/// Index of a beverage dispenser in its manager's arrays.
/// </summary>
public class BeverageDispenser : MonoBehaviour
{
	public int ID;
}

/// <summary>
/// One side drink of an IcedTea station: its index in the station, and whether it holds a drink.
/// </summary>
public class IcedTeaDispencer : MonoBehaviour
{
	public int ID;
	public bool isBusy;
}

/// <summary>
/// Index of a storage (food warmer) slot.
/// </summary>
public class StorageDetails : MonoBehaviour
{
	public int ID;
}

/// <summary>
/// A juice maker's output: its index, and whether its juice is ready to pick up.
/// </summary>
public class JuiceDetails : MonoBehaviour
{
	public int ID;
	public bool isItemReady;
}

/// <summary>
/// Side drink station: StartNow(i) fills drink i for fillTime seconds; the filled drink stays
/// until it is delivered (or thrown away), which frees it.
/// </summary>
public class IcedTea : MonoBehaviour
{
	public IcedTeaDispencer[] icedTeaDispencer;
	public bool[] isFilling = new bool[2];
	public float fillTime = 3f;

	private float[] timer = new float[2];

	public void StartNow(int index)
	{
		icedTeaDispencer[index].isBusy = true;
		isFilling[index] = true;
		timer[index] = 0;
		icedTeaDispencer[index].gameObject.SetActive(true);
		SoundManager.instance.PlaySFX(SoundState.SFX_CUP_FILLING);
	}

	void Update()
	{
		for (int i = 0; i < icedTeaDispencer.Length; i++)
		{
			if (isFilling[i])
			{
				timer[i] += Time.deltaTime;
				if (timer[i] >= fillTime)
				{
					isFilling[i] = false;
					// The drink sells at the price of its product's current upgrade level.
					ProductDetails drink = icedTeaDispencer[i].GetComponent<ProductDetails>();
					if (drink != null)
					{
						foreach (ProductUpgrade pu in UpgradeManager.productUpgradePerCity[Global.cityID].productUpgrade)
						{
							if (pu.productID == drink.ID)
							{
								drink.price = pu.price[pu.upgradeLevel];
							}
						}
					}
					SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
					// The lemon tea's tutorial moves on once its tea is filled.
					if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.orderedLemonTeaFirstTime)
					{
						OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.waitForLemonTeaToFill);
						OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.lemonTeaReadyToServe);
					}
				}
			}
		}
	}

	public void ResetAfterRightDelivery(int index)
	{
		icedTeaDispencer[index].isBusy = false;
		isFilling[index] = false;
	}
}

/// <summary>
/// The first special item's tray: count pieces are left; delivering (or throwing away) one uses it.
/// </summary>
public class SpecialItem1 : MonoBehaviour
{
	public int count;

	/// <summary>
	/// At the level's start the tray stands only once the item is bought (City1's bruschetta, on the upgrade screen).
	/// </summary>
	void Start()
	{
		gameObject.SetActive(Global.IsSpecialItem_1_Unlocked != 0);
	}

	public void ResetAfterRightDelivery()
	{
		if (count > 0)
		{
			count--;
		}
	}
}

/// <summary>
/// Sprites of the dessert at one upgrade level; spriteName is the atlas name they are loaded from.
/// </summary>
[System.Serializable]
public class SpecialItem2Upgrade
{
	public Sprite[] sprites;
	public string spriteName;
}

[System.Serializable]
public class SpecialItem2UpgradeSprites
{
	public SpecialItem2Upgrade[] specialItem2Upgrade;
}

/// <summary>
/// The city's dessert tray (the second special item). Its children are the pieces; the last
/// Count of them are shown, and the shadow sits under the first piece shown. The count is the
/// city's dessert stock in Global, which a delivered or thrown away piece lowers.
/// </summary>
public class SpecialItem2 : MonoBehaviour
{
	public static SpecialItem2 instance;

	public SpecialItem2UpgradeSprites specialItem2UpgradeSprites;
	public SpriteRenderer[] specialItem2SpriteRenderer;
	public GameObject[] shadowObj;
	/// <summary>
	/// The piece the player has taken from the tray.
	/// </summary>
	public Transform selectedPeace;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Fill();
	}

	/// <summary>
	/// The current city's dessert stock.
	/// </summary>
	public static int Count
	{
		get
		{
			switch (Global.cityID)
			{
				case 0: return Global.SI_2_Count;
				case 1: return Global.ChocolateTruffleCount;
				case 2: return Global.ChurrosCount;
				case 3: return Global.DonutCount;
				case 4: return Global.CookiesCount;
				case 5: return Global.AsianPuddingCount;
				case 6: return Global.BBQKeyLimePieCount;
				case 7: return Global.BreakfastDanishPastryCount;
				case 8: return Global.CupCakeCount;
				case 9: return Global.CakePopCount;
				case 10: return Global.BubbleTeaFortuneCookiesCount;
				case 11: return Global.FishAndChipsCherryTratCount;
				case 12: return Global.AlpineBlackForestCakeCount;
				case 13: return Global.TapasTresLechesCakeCount;
				default: return Global.TessaractChurrosCount;
			}
		}
		set
		{
			switch (Global.cityID)
			{
				case 0: Global.SI_2_Count = value; break;
				case 1: Global.ChocolateTruffleCount = value; break;
				case 2: Global.ChurrosCount = value; break;
				case 3: Global.DonutCount = value; break;
				case 4: Global.CookiesCount = value; break;
				case 5: Global.AsianPuddingCount = value; break;
				case 6: Global.BBQKeyLimePieCount = value; break;
				case 7: Global.BreakfastDanishPastryCount = value; break;
				case 8: Global.CupCakeCount = value; break;
				case 9: Global.CakePopCount = value; break;
				case 10: Global.BubbleTeaFortuneCookiesCount = value; break;
				case 11: Global.FishAndChipsCherryTratCount = value; break;
				case 12: Global.AlpineBlackForestCakeCount = value; break;
				case 13: Global.TapasTresLechesCakeCount = value; break;
				default: Global.TessaractChurrosCount = value; break;
			}
		}
	}

	/// <summary>
	/// Shows as many pieces as the stock holds.
	/// </summary>
	public void Fill()
	{
		int first = Mathf.Max(transform.childCount - Count, 0);
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform piece = transform.GetChild(i);
			piece.gameObject.SetActive(i >= first);
			if (piece.GetComponent<SpriteRenderer>() != null)
			{
				piece.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
		for (int i = 0; i < shadowObj.Length; i++)
		{
			shadowObj[i].SetActive(i == first && Count > 0);
		}
	}

	/// <summary>
	/// A piece was delivered or thrown away: the stock loses it.
	/// </summary>
	public void ResetAfterRightDelivery()
	{
		if (Count > 0)
		{
			Count = Count - 1;
		}
		if (selectedPeace != null)
		{
			selectedPeace.gameObject.SetActive(false);
			selectedPeace = null;
		}
	}
}

/// <summary>
/// Objects of one juice maker (bubble tea street).
/// </summary>
[System.Serializable]
public class JuiceMakers
{
	public GameObject juiceMaker;
	public GameObject juiceMakerJuice;
	public GameObject juiceMakerJuiceEmpty;
	public GameObject paritcledrag;
}

/// <summary>
/// The bubble tea street's juice makers: StartJuicemaker(id) blends for juiceTime seconds, then
/// the juice shows and is ready to pick up. A maker takes a new fruit again (isjuiceMakersReady)
/// once its juice has been used.
/// </summary>
public class JuiceMaker : MonoBehaviour
{
	public static JuiceMaker instance;

	public JuiceMakers[] juiceMakers;
	public bool[] isjuiceMakersReady;
	public float juiceTime = 3f;

	public Sprite[] juicemakerbaseSprite;
	public Sprite[] juicemakerEmptySprite;
	public Sprite[] juicemakerFillSprite;
	public string[] juicemakerbaseSpriteName;
	public string[] juicemakerEmptySpriteName;
	public string[] juicemakerFillSpriteName;

	void Awake()
	{
		instance = this;
	}

	public void StartJuicemaker(int id)
	{
		StartCoroutine(Blend(id));
	}

	System.Collections.IEnumerator Blend(int id)
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_SMOOTHI_FILLING);
		yield return new WaitForSeconds(juiceTime);
		juiceMakers[id].juiceMakerJuiceEmpty.SetActive(false);
		juiceMakers[id].juiceMakerJuice.SetActive(true);
		// A juice poured before left the maker's copy hidden as it was while carried (collider, look and liquid off).
		juiceMakers[id].juiceMakerJuice.GetComponent<BoxCollider>().enabled = true;
		juiceMakers[id].juiceMakerJuice.GetComponent<SpriteRenderer>().enabled = true;
		juiceMakers[id].juiceMakerJuice.transform.GetChild(0).gameObject.SetActive(true);
		JuiceDetails details = juiceMakers[id].juiceMakerJuice.transform.parent.GetComponent<JuiceDetails>();
		if (details != null)
		{
			details.isItemReady = true;
		}
		// The tutorial's wait for the lime juice ends when it is ready: the next hint asks for a glass.
		if (OnBoarding.instance.onBoardingPlaying && OnBoarding.instance.currentBoardingID == InGameBoardingIDs.WaitForLimeJuice)
		{
			OnBoarding.instance.HideInGameOnBoarding(InGameBoardingIDs.WaitForLimeJuice);
			OnBoarding.instance.DisplayInGameOnBoarding(InGameBoardingIDs.TapOnglass);
		}
	}
}

/// <summary>
/// The bubble tea street's boba steamer: its boba portions, lights, steam and sprites. The kitchen
/// manager runs it.
/// </summary>
public class BobaSteamer : MonoBehaviour
{
	public static BobaSteamer instance;

	public GameObject[] boba;
	public GameObject[] greenlight;
	public ParticleSystem bobasteamparticle;
	public GameObject bobaSteamerSwitchOFF;
	public Sprite bobaPicker;
	public string bobaPickerName;
	public Sprite[] bobaSteamerSprite;
	public string[] bobaSteamerSpriteName;
	public Sprite[] bobaSteamerSwitchOFFSprite;
	public string[] bobaSteamerSwitchOFFSpriteName;
	public Sprite autoCookerbobaSteamerSprite;
	public string autoCookerbobaSteamerSpriteName;

	void Awake()
	{
		instance = this;
	}
}
