using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store screen: the in-app pages (IAPMenuUIElements fills them; 0 coins, 1 gems, 3 special
/// offers) and the free packs. A free pack pays freePackCoinValues/freePackGemValues at its index
/// once: 2 for following the game's page on Twitter, 3 for liking its Facebook page. The flags
/// are kept in PlayerPrefs and go with the cloud save.
/// </summary>
public class StoreMenuState : MenuState
{
	public static StoreMenuState instance;

	public static bool isFBPageLiked
	{
		get { return PlayerPrefsX.GetBool("isFBPageLiked", false); }
		set { PlayerPrefsX.SetBool("isFBPageLiked", value); }
	}

	public static bool fbLikePopShown
	{
		get { return PlayerPrefsX.GetBool("fbLikePopShown", false); }
		set { PlayerPrefsX.SetBool("fbLikePopShown", value); }
	}

	public static bool isTwitterFollowed
	{
		get { return PlayerPrefsX.GetBool("isTwitterFollowed", false); }
		set { PlayerPrefsX.SetBool("isTwitterFollowed", value); }
	}

	public static bool twitterFollowedPopShown
	{
		get { return PlayerPrefsX.GetBool("twitterFollowedPopShown", false); }
		set { PlayerPrefsX.SetBool("twitterFollowedPopShown", value); }
	}

	public GameObject storeScreen;
	public GameObject iapScreen;
	public GameObject[] iapPages;
	public IAPMenuUIElements iAPMenuUIElements;
	public GameObject christmasOfferLabel;

	public Button likeButton;
	public Button followButton;
	public string facebookPageURL;
	public string twitterPageURL;
	public int[] freePackCoinValues = { 100, 100, 100, 100 };
	public int[] freePackGemValues = { 2, 2, 2, 2 };

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		stateID = StateID.StoreMenuState;
		enabled = false;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	public override void OnEnter()
	{
		enabled = true;
		storeScreen.transform.parent.gameObject.SetActive(true);
		storeScreen.SetActive(true);
		CheckFreePacksAvailibility();
		SetChristmasOfferLabel();
		MainMenuState.instance.UpdateTreasury();
	}

	public override void OnExit()
	{
		enabled = false;
		iapScreen.SetActive(false);
		storeScreen.SetActive(false);
		storeScreen.transform.parent.gameObject.SetActive(false);
		MainMenuState.instance.isNotEnoughCurrencyPitch = false;
	}

	public override void OnBack()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.changeState(backID);
	}

	/// <summary>
	/// Opens the store over the current screen, which back returns to.
	/// </summary>
	public void OnClickStoreState()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		MenuSystem.instance.changeState(StateID.StoreMenuState, true);
	}

	/// <summary>
	/// Shows the in-app page storeID: 0 coins, 1 gems, 3 special offers.
	/// </summary>
	public void OnClickChooseInApp(int storeID)
	{
		iapScreen.SetActive(true);
		for (int i = 0; i < iapPages.Length; i++)
		{
			iapPages[i].SetActive(i == storeID);
		}
	}

	/// <summary>
	/// A free pack can be taken only while it has not been paid.
	/// </summary>
	public void CheckFreePacksAvailibility()
	{
		likeButton.interactable = !isFBPageLiked;
		followButton.interactable = !isTwitterFollowed;
	}

	/// <summary>
	/// Opens the page of free pack id (2 Twitter, 3 Facebook), marks it done and pays it; the first
	/// pack earned from the store's free section clears the first city's store mission. The
	/// thank-you popup follows when the player comes back (CheckTwitterFollowed,
	/// FacebookManager.CheckFacebookLikedPopup).
	/// </summary>
	public void FreeRewardSelector(int id)
	{
		if (id == 2 && !isTwitterFollowed)
		{
			Application.OpenURL(twitterPageURL);
			isTwitterFollowed = true;
		}
		else if (id == 3 && !isFBPageLiked)
		{
			Application.OpenURL(facebookPageURL);
			isFBPageLiked = true;
		}
		else
		{
			return;
		}
		GameManager.TC += freePackCoinValues[id];
		GameManager.TG += freePackGemValues[id];
		MainMenuState.instance.UpdateTreasury();
		CheckFreePacksAvailibility();
		if (!Global.isEarnedFromStoreFreeSection)
		{
			Global.isEarnedFromStoreFreeSection = true;
			NewMissionManager.CheckfreeCoinErnedFromStore();
		}
	}

	/// <summary>
	/// Shows the Twitter thank-you popup once, after the follow pack was paid.
	/// </summary>
	public void CheckTwitterFollowed()
	{
		if (isTwitterFollowed && !twitterFollowedPopShown && !Global.isPlayerLevelUp)
		{
			twitterFollowedPopShown = true;
			SoundManager.instance.PlaySFX(SoundState.SFX_REWARDED);
			MainMenuState.instance.DisplayNotificationPopUp(true, Localization.Get("hurray"), Localization.Get("youEarned") + " " + freePackCoinValues[2] + " " + Localization.Get("coins") + ", " + freePackGemValues[2] + " " + Localization.Get("gems"));
		}
	}

	public void SetChristmasOfferLabel()
	{
		if (christmasOfferLabel != null)
		{
			christmasOfferLabel.SetActive(Global.isChristmasOfferEnabledOnServer);
		}
	}
}
