using UnityEngine;

public partial class IcecreamKitchenManager : MonoBehaviour
{
	/// <summary>
	/// Sets the kitchen up for the level: the maker's flavours, the toppings, the candy floss maker, the fridge and
	/// the smoothie dispensers as unlocked, each at its upgrade level.
	/// </summary>
	void StartGameplay()
	{
		PlayerExperience.CalculatePlayerExperience();

		// Lavender and raspberry are always on the maker, as on the upgrade screen; caramel and matcha once unlocked.
		// A locked flavour's slot and button are hidden and its lock shown.
		bool[] flavourUnlocked = { true, true, Global.CaramalIcecreamUnlock != 0, Global.MatchaIcecreamUnlock != 0 };
		for (int i = 0; i < icecreamSlot.Length; i++)
		{
			icecreamSlot[i].gameObject.SetActive(flavourUnlocked[i]);
			icecreamMakerButton[i].SetActive(flavourUnlocked[i]);
			ingredientlockobj[icecreamFlavourID[i] - 66].SetActive(!flavourUnlocked[i]);
		}
		int makerLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0].upgradeLevel;
		if (Global.MatchaIcecreamUnlock != 0)
		{
			icecreamMaker.sprite = IcecreamMakerFourUnlockUpgradeSprite[makerLevel];
		}
		else if (Global.CaramalIcecreamUnlock != 0)
		{
			icecreamMaker.sprite = IcecreamMakerThreeUnlockUpgradeSprite[makerLevel];
		}
		else
		{
			icecreamMaker.sprite = IcecreamMakerTwoUnlockUpgradeSprite[makerLevel];
		}

		// The sour patch is always there; the other toppings once unlocked.
		ShowIngredientChunk(sourPatchChunk, 2, true);
		ShowIngredientChunk(toffeePopcornChunk, 4, Global.ToffeePopcornUnlock != 0);
		ShowIngredientChunk(waferCigarChunk, 6, Global.WaferCigarUnlock != 0);
		ShowIngredientChunk(chocolateCandyChunk, 8, Global.ChocolateCandyUnlock != 0);
		ShowIngredientChunk(crystalizedFlowerChunk, 9, Global.CrystalizedFlowerUnlock != 0);

		// The candy floss maker (appliance 1) shows its upgrade level, or the auto cooker while that runs it.
		if (Global.isAutoCookerEnabledForIceCream)
		{
			CandyFlossMaker.instance.candyFlossMakerBase.GetComponent<SpriteRenderer>().sprite = candyFlossmakerAutocooker;
		}
		else
		{
			CandyFlossMaker.instance.candyFlossMakerBase.GetComponent<SpriteRenderer>().sprite = candyFlossMakerSprite[UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[1].upgradeLevel];
		}

		// The fridge (appliance 2) has as many slots as its capacity at its upgrade level.
		ApplianceUpgrade fridgeUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[2];
		fridge.SetActive(Global.fridgeUnlockedForIceCream != 0);
		for (int i = 0; i < fridgeSlot.Length; i++)
		{
			fridgeSlot[i].gameObject.SetActive(Global.fridgeUnlockedForIceCream != 0 && i < fridgeUpgrade.capacity[fridgeUpgrade.upgradeLevel]);
		}

		// The smoothie dispensers are the BeverageManager's children (spearmint, rose, forest berry), each shown and
		// ready once its smoothie is unlocked (appliance 3 gives their look). Their cups can be taken only once
		// filled.
		bool[] smoothieUnlocked = { Global.SpearmintSmoothieUnlock != 0, Global.RoseSmoothieUnlock != 0, Global.ForestBerrySmoothieUnlock != 0 };
		int dispenserLevel = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[3].upgradeLevel;
		for (int i = 0; i < smoothieUnlocked.Length; i++)
		{
			Transform dispenser = BeverageManager.instance.transform.GetChild(i);
			dispenser.gameObject.SetActive(smoothieUnlocked[i]);
			dispenser.GetComponent<DispenserDetails>().isready = smoothieUnlocked[i];
			dispenser.GetComponent<SpriteRenderer>().sprite = smoothiDispneser[dispenserLevel];
			BeverageManager.instance.SetMainBeverageDispenser(i);
			BeverageManager.instance.colaTransform[i].GetComponent<BoxCollider>().enabled = false;
		}

		// A carried item is held this far above the finger: 7% of the screen's height, half that on a tablet.
		if (Global.isTablet)
		{
			offsetY = Screen.height * 7 / 200;
		}
		else
		{
			offsetY = Screen.height * 7 / 100;
		}

		ChangeItemSpriteAccordingToUpgradeLevel();

		// With no cake pop left, the refill item shows and the tray can't be taken from.
		if (Global.CakePopUnlock != 0 && Global.CakePopCount <= 0)
		{
			if (!refillSpecialItem.activeSelf)
			{
				refillSpecialItem.SetActive(true);
			}
			InGameState.instance.ComputeSize();
			SpecialItem2.instance.shadowObj[0].SetActive(false);
			SpecialItem2.instance.gameObject.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Shows, of an ingredient's objects (one per upgrade level), the one of its upgrade level when unlocked, and its
	/// lock when not. ingredient is its place in the city's ingredient table.
	/// </summary>
	void ShowIngredientChunk(GameObject[] chunk, int ingredient, bool unlocked)
	{
		int upgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[ingredient].upgradeLevel;
		for (int i = 0; i < chunk.Length; i++)
		{
			chunk[i].SetActive(unlocked && i == upgradeLevel);
		}
		ingredientlockobj[ingredient].SetActive(!unlocked);
	}

	/// <summary>
	/// The ice creams' layers, in the maker's and the fridge's slots, take the sprite of their ingredient's upgrade
	/// level.
	/// </summary>
	void ChangeItemSpriteAccordingToUpgradeLevel()
	{
		foreach (Transform[] slots in new Transform[][] { icecreamSlot, fridgeSlot })
		{
			for (int i = 0; i < slots.Length; i++)
			{
				Transform item = slots[i].GetChild(0);
				for (int child = 0; child < item.childCount; child++)
				{
					IngredientDetails layer = item.GetChild(child).GetComponent<IngredientDetails>();
					if (layer != null)
					{
						int upgradeLevel = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[layer.ID - 66].upgradeLevel;
						item.GetChild(child).GetComponent<SpriteRenderer>().sprite = IngredientSprites(layer.ID)[upgradeLevel];
					}
				}
			}
		}
	}

	/// <summary>
	/// The sprites, by upgrade level, of an ingredient on an ice cream.
	/// </summary>
	Sprite[] IngredientSprites(int ingredientID)
	{
		switch (ingredientID)
		{
			case 66:
				return candyFlossConeSprite;
			case 67:
				return lavenderIcecreamSprite;
			case 68:
				return sourPatchSprite;
			case 69:
				return raspberryIcecreamSprite;
			case 70:
				return toffeePopcornSprite;
			case 71:
				return caramelIcecreamSprite;
			case 72:
				return waferCigarSprite;
			case 73:
				return matchaIcecreamSprite;
			case 74:
				return chocotaleCandySprite;
			default:
				return crystalizedFlowerSprite;
		}
	}

	#region Ice cream maker
	/// <summary>
	/// Starts the slot's nozzle, when a cup or cone waits on it with no flavour yet.
	/// </summary>
	public void StartIcecreamMaker(int slot)
	{
		ProductManager icecream = icecreamSlot[slot].GetChild(0).GetComponent<ProductManager>();
		if (!isIcecreamPouring[slot] && !icecreamSlot[slot].GetComponent<PlateDetails>().isEmpty && !icecream.ingredientIDs.Contains(icecreamFlavourID[slot]))
		{
			isIcecreamPouring[slot] = true;
			icecreamPouringTime[slot] = 0f;
			SoundManager.instance.PlaySFX(SoundState.SFX_ICECREAM_MAKER_TAP);
			icecreamAudio[0].Play();
		}
	}

	/// <summary>
	/// Stops the slot's nozzle. Stopped before the pour was done, the cup or cone stays as it was.
	/// </summary>
	public void StopIcecreamMaker(int slot)
	{
		if (isIcecreamPouring[slot])
		{
			isIcecreamPouring[slot] = false;
			SoundManager.instance.PlaySFX(SoundState.SFX_ICECREAM_MAKER_TAP);
			if (System.Array.IndexOf(isIcecreamPouring, true) < 0)
			{
				icecreamAudio[0].Stop();
			}
		}
	}

	/// <summary>
	/// A nozzle pours for the maker's preparation time (appliance 0 at its upgrade level), then the flavour is in;
	/// left running as long again, the ice cream overflows: it is spoiled (no product, takes nothing more) and can
	/// only go in the bin. The tutorial's ice cream never overflows (its bin is closed).
	/// </summary>
	void PourIcecream()
	{
		ApplianceUpgrade maker = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[0];
		float pourTime = maker.preprationTime[maker.upgradeLevel];
		for (int i = 0; i < icecreamSlot.Length; i++)
		{
			if (isIcecreamPouring[i])
			{
				icecreamPouringTime[i] += Time.deltaTime;
				ProductManager icecream = icecreamSlot[i].GetChild(0).GetComponent<ProductManager>();
				if (icecreamPouringTime[i] >= pourTime && !icecream.ingredientIDs.Contains(icecreamFlavourID[i]))
				{
					icecream.SetPlateItemsForIcecream(icecreamFlavourID[i]);
					SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
				}
				else if (icecreamPouringTime[i] >= 2 * pourTime && icecream.canPutIngredients && !OnBoarding.instance.onBoardingPlaying)
				{
					icecream.productID = -1;
					icecream.canPutIngredients = false;
					Transform overflow = icecream.transform.Find("Overflow");
					overflow.GetComponent<SpriteRenderer>().sprite = overflowIcecreamSprites[maker.upgradeLevel];
					overflow.gameObject.SetActive(true);
				}
			}
		}
	}
	#endregion

	/// <summary>
	/// Empties a maker or fridge slot: its ice cream (child 0 "Item") is cleared and hidden with all its layers, a
	/// maker slot's nozzle stops, and the slot takes a cup or cone again.
	/// </summary>
	public void EmptyIcecreamSlot(Transform slot)
	{
		int makerSlot = System.Array.IndexOf(icecreamSlot, slot);
		if (makerSlot >= 0)
		{
			StopIcecreamMaker(makerSlot);
		}
		Transform item = slot.GetChild(0);
		for (int i = 0; i < item.childCount; i++)
		{
			item.GetChild(i).gameObject.SetActive(false);
		}
		item.GetComponent<ProductManager>().Reset();
		item.gameObject.SetActive(false);
		slot.GetComponent<PlateDetails>().ResetPlate();
	}

	void Serve3SmoothiesIn15Sec()
	{
		MissionSystemManager.instance.Serve3SmoothiesIn15Sec();
	}
}
