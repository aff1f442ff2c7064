using UnityEngine;

/// <summary>
/// One pizza oven slot. startNow puts the pizza in (its "Item" child takes the sprite and name),
/// closes the door and bakes for the oven's preparation time; then the pizza is prepared and the
/// door opens.
/// </summary>
public class PizzaOven : MonoBehaviour
{
	public bool isEmpty = true;
	public bool isUnlocked = true;
	/// <summary>
	/// While the baked pizza is held by the player.
	/// </summary>
	public bool isInHand;

	private bool isBaking;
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

	public void startNow(Sprite sprite, string spriteName)
	{
		Transform item = transform.Find("Item");
		item.GetComponent<SpriteRenderer>().sprite = sprite;
		item.GetComponent<ProductManager>().spriteName = spriteName;
		item.GetComponent<ProductManager>().isItemPrepared = false;
		item.gameObject.SetActive(true);
		SetDoor(false);
		isEmpty = false;
		isInHand = false;
		isBaking = true;
		timer = 0;
		SoundManager.instance.PlaySFX(SoundState.SFX_OVEN);
	}

	void Update()
	{
		if (!isBaking)
		{
			return;
		}
		timer += Time.deltaTime;
		// Appliance slot 3 holds the ovens' upgrade data (the bakery's cake ovens: slot 2).
		ApplianceUpgrade oven = UpgradeManager.applianceUpgradePerCity[Global.cityID].applianceUpgrade[Global.cityID == 3 ? 2 : 3];
		if (timer >= oven.preprationTime[oven.upgradeLevel])
		{
			isBaking = false;
			transform.Find("Item").GetComponent<ProductManager>().isItemPrepared = true;
			SetDoor(true);
			SoundManager.instance.PlaySFX(SoundState.SFX_ITEM_READY);
			// The tutorials' wait for the oven ends when the pizza is baked: the next hint asks to take it out.
			InGameBoardingIDs waiting = OnBoarding.instance.currentBoardingID;
			if (OnBoarding.instance.onBoardingPlaying && (waiting == InGameBoardingIDs.roundPizzaIsBakingMsg || waiting == InGameBoardingIDs.pizzaInAdvancewaitMsg || waiting == InGameBoardingIDs.tomatoSaucePizzaWaitMsg))
			{
				OnBoarding.instance.HideInGameOnBoarding(waiting);
				OnBoarding.instance.DisplayInGameOnBoarding(waiting == InGameBoardingIDs.roundPizzaIsBakingMsg ? InGameBoardingIDs.roundPizzaIsDoneBakingMsg : waiting == InGameBoardingIDs.pizzaInAdvancewaitMsg ? InGameBoardingIDs.pizzaInAdvanceReadyMsg : InGameBoardingIDs.tomatoSaucePizzaPizzaReadyMsg);
			}
			// The bakery's first cake tutorial and its glaze tutorial wait for their cake in the same way.
			KitchenShared.NextHint(InGameBoardingIDs.WaitForCakeToBake, InGameBoardingIDs.SelectCakeFromOven);
			KitchenShared.NextHint(InGameBoardingIDs.WaitForCakeToBakeAgain, InGameBoardingIDs.SelectCakeFromOvenAgain);
		}
	}

	void SetDoor(bool open)
	{
		Transform openDoor = transform.Find("OpenDoor");
		Transform closeDoor = transform.Find("CloseDoor");
		if (openDoor != null) openDoor.gameObject.SetActive(open);
		if (closeDoor != null) closeDoor.gameObject.SetActive(!open);
	}

	/// <summary>
	/// The pizza was served or thrown away: the oven is empty again.
	/// </summary>
	public void ResetAfterPuttingInRightPlace()
	{
		isEmpty = true;
		isInHand = false;
		isBaking = false;
		enabled = false;
	}

	/// <summary>
	/// The pizza was dropped where it does not fit: it stays in the oven.
	/// </summary>
	public void ResetAfterPuttingInWrongPlace()
	{
		isInHand = false;
	}
}
