/*
 * Runs a chip fryer station whose sprite and batch size follow the city's appliance upgrade; one
 * tap fries a batch that fills empty chip slots. StartNow lights the fryer and starts
 * PreparePotatoChips, which blocks further starts through canstartDeepfryer. It waits the
 * upgrade's preparation time plus a short ready pause, then restores the idle sprite. Finally it
 * fills up to capacity slots as ingredients priced from an ingredient upgrade. The static instance
 * property hands out one fryer, found in the scene on first use if Awake has not yet stored one.
 */
using System;
using System.Collections;
using UnityEngine;

public class HandCutChipsFryer : MonoBehaviour
{
	public static string[] deepFryerOnSpriteName = new string[]
	{
		"Fryer_Fill_0",
		"Fryer_Fill_1",
		"Fryer_Fill_2",
		"Fryer_Fill_3"
	};

	public static string[] deepFryerOffSpriteName = new string[]
	{
		"Fryer_Empty_0",
		"Fryer_Empty_1",
		"Fryer_Empty_2",
		"Fryer_Empty_3"
	};

	public static string[] handCutChipsSpriteName = new string[]
	{
		"PotatoChips_0",
		"PotatoChips_1",
		"PotatoChips_2",
		"PotatoChips_3"
	};

	/// <summary>
	/// Backing field for instance; Awake fills it only when it is empty, so the first fryer to wake
	/// keeps it.
	/// </summary>
	private static HandCutChipsFryer _instance;

	public GameObject deepFryerParent;

	public Sprite[] deepFryerOnSprite;

	public Sprite[] deepFryerOffSprite;

	public GameObject[] handCutChips;

	public Sprite[] handCutChipsSprite;

	public ParticleSystem fryerParticle;

	[HideInInspector]
	public ParticleSystem readyParticle;

	/// <summary>
	/// False while a batch is frying; StartNow ignores calls until PreparePotatoChips sets it back
	/// at the end.
	/// </summary>
	private bool canstartDeepfryer = true;

	public static HandCutChipsFryer instance
	{
		get
		{
			if (HandCutChipsFryer._instance == null)
			{
				HandCutChipsFryer._instance = UnityEngine.Object.FindObjectOfType<HandCutChipsFryer>();
			}
			return HandCutChipsFryer._instance;
		}
	}

	private void Awake()
	{
		if (HandCutChipsFryer._instance == null)
		{
			HandCutChipsFryer._instance = this;
		}
	}

	private void Start()
	{
		this.ChangeSpriteAcordingToUpgrade();
	}

	/// <summary>
	/// Resets the idle look and hides every chip slot. Each sprite array must have an element at
	/// the current upgrade level.
	/// </summary>
	public void ChangeSpriteAcordingToUpgrade()
	{
		// Appliance entry 5 decides the idle fryer sprite and the batch size; StartNow reads entry
		// 5 for the lit sprite.
		ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
		int capacity = applianceUpgrade.capacity[applianceUpgrade.upgradeLevel];
		this.deepFryerParent.GetComponent<SpriteRenderer>().sprite = this.deepFryerOffSprite[applianceUpgrade.upgradeLevel];
		for (int i = 0; i < this.handCutChips.Length; i++)
		{
			this.handCutChips[i].GetComponent<SpriteRenderer>().sprite = this.handCutChipsSprite[applianceUpgrade.upgradeLevel];
			this.handCutChips[i].transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = this.handCutChipsSprite[applianceUpgrade.upgradeLevel];
			if (this.handCutChips[i].activeSelf)
			{
				this.handCutChips[i].SetActive(false);
			}
		}
	}

	/// <summary>
	/// The lit sprite and tap sound are applied here, before the coroutine starts, so they change
	/// right away on the tap.
	/// </summary>
	public void StartNow()
	{
		if (this.canstartDeepfryer)
		{
			ApplianceUpgrade applianceUpgrade = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
			this.deepFryerParent.GetComponent<SpriteRenderer>().sprite = this.deepFryerOnSprite[applianceUpgrade.upgradeLevel];
			SoundManager.instance.PlaySFX(SoundState.SFX_CANDYFLOSS_MAKER_TAP);
			base.StartCoroutine(this.PreparePotatoChips());
		}
	}

	private IEnumerator StopReadyParticle()
	{
		yield return new WaitForSeconds(1f);
		this.readyParticle.Stop();
		this.readyParticle.gameObject.SetActive(false);
		yield break;
	}

	private IEnumerator PreparePotatoChips()
	{
		this.canstartDeepfryer = false;
		this.fryerParticle.gameObject.SetActive(true);
		this.fryerParticle.Play();
		ApplianceUpgrade au = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[5];
		int capacity = 0;
		capacity = au.capacity[au.upgradeLevel];
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_CORN_DOG_FRY);
		}
		float fryTime = 0f;
		fryTime = au.preprationTime[au.upgradeLevel];
		// Fry time is the appliance's preparation time at its current level; the ready sound
		// follows, and a further 0.35 seconds pass before the particles stop.
		yield return new WaitForSeconds(fryTime);
		// Sounds play only in the in-game state, so frying outside gameplay stays silent.
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
		}
		yield return new WaitForSeconds(0.35f);
		this.fryerParticle.Stop();
		this.fryerParticle.gameObject.SetActive(false);
		this.deepFryerParent.GetComponent<SpriteRenderer>().sprite = this.deepFryerOffSprite[au.upgradeLevel];
		IngredientUpgrade iu = UpgradeManager.ingredientUpgardePerCity[Global.cityID].ingredientUpgrade[2];
		// Fills slots 0 to capacity - 1, so handCutChips and the kitchen's tissue array need at
		// least capacity elements. A slot is refilled only if it is inactive or its renderer is
		// disabled. With capacity 3 and slot 1 still holding chips, slots 0 and 2 are filled and
		// slot 1 keeps its data.
		for (int i = 0; i < capacity; i++)
		{
			if (!this.handCutChips[i].activeSelf || !this.handCutChips[i].GetComponent<SpriteRenderer>().enabled)
			{
				if (!FishAndChipsKitchenManager.instance.handCutChipsTissue[i].activeSelf)
				{
					FishAndChipsKitchenManager.instance.handCutChipsTissue[i].SetActive(true);
				}
				this.handCutChips[i].SetActive(true);
				this.handCutChips[i].GetComponent<SpriteRenderer>().enabled = true;
				// Here the chip sprite follows ingredient entry 2's level, and the price below
				// comes from that same entry.
				this.handCutChips[i].GetComponent<SpriteRenderer>().sprite = this.handCutChipsSprite[iu.upgradeLevel];
				// The child object carries the ingredient data: ID 87 also indexes its XP, and its
				// collider is enabled last.
				this.handCutChips[i].transform.GetChild(0).GetComponent<IngredientDetails>().ID = 87;
				this.handCutChips[i].transform.GetChild(0).GetComponent<IngredientDetails>().price = iu.price[iu.upgradeLevel];
				this.handCutChips[i].transform.GetChild(0).GetComponent<IngredientDetails>().XP = Ingredients.IngredientXP[87];
				this.handCutChips[i].transform.GetChild(0).GetComponent<BoxCollider>().enabled = true;
			}
		}
		this.canstartDeepfryer = true;
		yield break;
	}

	public void Reset(string selectedObjectName)
	{
	}
}
