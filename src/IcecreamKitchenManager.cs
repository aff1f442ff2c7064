using UnityEngine;

/// <summary>
/// The ice cream city's kitchen (city 9): the sprites its screens swap by upgrade level (loaded by
/// name from the city's atlas), the candy floss maker's start flag, and the level hooks the game
/// states call.
/// </summary>
public class IcecreamKitchenManager : MonoBehaviour
{
	public static IcecreamKitchenManager instance;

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

	void Awake()
	{
		instance = this;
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
	/// Clears the level: customers leave and their orders are dropped.
	/// </summary>
	public void ResetProgress()
	{
		startCandyFlossMaker = false;
		for (int i = 0; i < CustomerHandler.instance.Customers.Length; i++)
		{
			CustomerHandler.instance.Customers[i].gameObject.SetActive(false);
		}
		CustomerHandler.instance.customerDetails.Clear();
		CustomerHandler.instance.customerDetailsForTotal.Clear();
	}

	/// <summary>
	/// Counts the city's items that unlock up to this level, each once.
	/// </summary>
	public void CheckForItemUnlocking(int levelNo)
	{
		Global.totalNumberOfItemsUnlocked += KitchenUnlocks.CountNewUnlocks(levelNo);
	}
}
