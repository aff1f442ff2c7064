using System.Collections;
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The first screen of the menu scene. It shows the city map backdrop, waits for pending city
/// bundle updates and then goes on to city selection. It also owns the pieces of UI every screen
/// shares: the coin/gem/XP HUD (UpdateTreasury, PlayerExperience), the notification and text
/// popups, and the player level-up screens.
/// </summary>
public class MainMenuState : MenuState
{
	public static MainMenuState instance;

	/// <summary>
	/// While set, UpdateTreasury leaves the HUD numbers alone (the daily reward animates them).
	/// </summary>
	public static bool dontUpdateHUD;

	/// <summary>
	/// Set when the store is opened from a shortfall of coins or gems; offers then stay hidden.
	/// </summary>
	public bool isNotEnoughCurrencyPitch;

	public ThanksGivingEvent thanksGivingEvent;

	public GameObject CityMapCanvas;
	public GameObject assetDownloadingScreen;
	public GameObject assetDownloadingScreenWithInternet;
	public GameObject assetDownloadingScreenNoInternet;
	public GameObject multipleDeviceOnlinePopUp;

	// Popups.
	public GameObject notificationPopUp;
	public Text notificationTitleText;
	public Text notificationText;
	public GameObject textPopUp;
	public Text popupText;
	public GameObject textPopUpOkButton;
	/// <summary>
	/// One object per text popup type (the fourth argument of DisplayTextPopUp); only that one shows.
	/// </summary>
	public GameObject[] textPopUpTypes;

	// HUD.
	public Text menuHudTotalCoins;
	public Text menuHudTotalGolds;
	public Text refillPopupTotalGolds;
	public Text menuHudPlayerXpLevel;
	public Text menuHudPlayerXpCurrentProgress;
	public Image menuHudPlayerXpProgressBar;
	public Text inGameHudPlayerXpLevel;
	public Text inGameHudPlayerXpCurrentProgress;
	public Image inGameHudPlayerXpProgressBar;
	public UiLocalize nextRewardText;
	public Text nextLevelRewardCoinAmount;
	public Text nextLevelRewardGemAmount;

	// Level-up screens; PlayerExperience fills their texts and images.
	public GameObject playerLevelUpScreen;
	public GameObject newCityUnlockLevelUpScreen;
	public Text playerLevelText;
	public Text levelUpCoinRewardText;
	public Text levelUpGoldRewardText;
	public Text playerLevelTextCityUnlock;
	public Text levelUpCoinRewardTextCityUnlock;
	public Text levelUpGoldRewardTextCityUnlock;
	public Image unlockScreenImage;
	public GameObject unlockScreenImage2;
	public GameObject unlockScreenImage3;
	public Sprite[] unlockScreenSprite;
	public Sprite unlockCasinoImage;
	public GameObject cruiseRoyalObject;
	public Text cruiseRoyalTextText;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		stateID = StateID.MainMenuState;
		enabled = false;
	}

	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}

	/// <summary>
	/// Shows the backdrop and the HUD, starts the menu music and checks the city bundles. Without
	/// pending downloads it goes straight on to city selection; otherwise Game shows the download
	/// screen and calls OnClickPlayButton when they are done.
	/// </summary>
	public override void OnEnter()
	{
		enabled = true;
		if (CityMapCanvas != null)
		{
			CityMapCanvas.transform.parent.gameObject.SetActive(true);
			CityMapCanvas.SetActive(true);
		}
		UpdateTreasury();
		SoundManager.instance.PlayBGSound(SoundState.BG_MUSIC_MAIN);
		if (Game.instance != null)
		{
			Game.instance.CheckDownloading();
			if (Game.downloadCounter > 0)
			{
				StartCoroutine(Game.instance.DisableLoadingBG());
				return;
			}
		}
		StartCoroutine(OnClickPlayButton(0.5f));
	}

	public override void OnExit()
	{
		enabled = false;
	}

	/// <summary>
	/// Back on the first screen closes an open popup or level-up screen; otherwise it does nothing.
	/// </summary>
	public override void OnBack()
	{
		if (notificationPopUp.activeSelf)
		{
			DisableNotificationPopUp();
		}
		else if (textPopUp.activeSelf)
		{
			DisableTextPopUp();
		}
		else if (playerLevelUpScreen.activeSelf || newCityUnlockLevelUpScreen.activeSelf)
		{
			DisableLevelUpScreen();
		}
	}

	/// <summary>
	/// Waits delay seconds (real time), then opens city selection, if this screen is still the
	/// current one.
	/// </summary>
	public IEnumerator OnClickPlayButton(float delay)
	{
		yield return new WaitForSecondsRealtime(delay);
		if (MenuSystem.instance.CurrentStateID == StateID.MainMenuState)
		{
			MenuSystem.instance.changeState(StateID.CitySelectionState, false);
		}
	}

	/// <summary>
	/// Writes the coin and gem totals to the HUD.
	/// </summary>
	public void UpdateTreasury()
	{
		if (dontUpdateHUD)
		{
			return;
		}
		if (menuHudTotalCoins != null)
		{
			menuHudTotalCoins.text = GameManager.TC.ToString();
		}
		if (menuHudTotalGolds != null)
		{
			menuHudTotalGolds.text = GameManager.TG.ToString();
		}
		if (refillPopupTotalGolds != null)
		{
			refillPopupTotalGolds.text = GameManager.TG.ToString();
		}
	}

	string Fix(string text, Text label)
	{
		if (Global.oldLanguageSelected == "Arabic")
		{
			if (label.alignment == TextAnchor.MiddleLeft)
			{
				label.alignment = TextAnchor.MiddleRight;
			}
			return ArabicFixer.Fix(text, false, false);
		}
		return text;
	}

	/// <summary>
	/// Shows (or hides) the popup with a title and a message.
	/// </summary>
	public void DisplayNotificationPopUp(bool isDisplay, string title, string text)
	{
		notificationTitleText.text = isDisplay ? Fix(title, notificationTitleText) : string.Empty;
		notificationText.text = isDisplay ? Fix(text, notificationText) : string.Empty;
		notificationPopUp.transform.parent.gameObject.SetActive(isDisplay);
		notificationPopUp.SetActive(isDisplay);
	}

	public void DisableNotificationPopUp()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		DisplayNotificationPopUp(false, string.Empty, string.Empty);
	}

	/// <summary>
	/// Shows (or hides) the one-message popup. showOkButton shows its OK button; popUpType picks
	/// which of the popup's variants shows. In a level the game stands still and the effects are
	/// muted while it is up; closing it (DisableTextPopUp, InGameState.OnBack) undoes that.
	/// </summary>
	public void DisplayTextPopUp(bool isDisplay, string text, bool showOkButton, int popUpType = 0)
	{
		popupText.text = isDisplay ? Fix(text, popupText) : string.Empty;
		if (textPopUpOkButton != null)
		{
			textPopUpOkButton.SetActive(showOkButton);
		}
		if (textPopUpTypes != null)
		{
			for (int i = 0; i < textPopUpTypes.Length; i++)
			{
				textPopUpTypes[i].SetActive(i == popUpType);
			}
		}
		textPopUp.transform.parent.gameObject.SetActive(isDisplay);
		textPopUp.SetActive(isDisplay);
		if (isDisplay && MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			Time.timeScale = 0;
			SoundManager.instance.MuteAllSFXFromList(true);
		}
	}

	public void DisableTextPopUp()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		DisplayTextPopUp(false, string.Empty, false);
		if (MenuSystem.instance.CurrentStateID == StateID.InGameState)
		{
			if (!BoostUIHandler.instance.BoostPopUp.activeSelf)
			{
				Time.timeScale = 1;
			}
			if (Global.isSfxOn)
			{
				SoundManager.instance.MuteAllSFXFromList(false);
			}
		}
	}

	public void ShowNoInternetPopup()
	{
		DisplayNotificationPopUp(true, Localization.Get("oops"), Localization.Get("noInternetConnection"));
	}

	public void ShowIAPServerIssuePopUp()
	{
		DisplayNotificationPopUp(true, Localization.Get("sorry"), Localization.Get("iapServerIssue"));
	}

	/// <summary>
	/// Shows the level-up screen for a pending level-up: the city unlock variant when the new level
	/// unlocks a city or the party bus, the plain one otherwise. It stays until
	/// DisableLevelUpScreen.
	/// </summary>
	public IEnumerator ShowPlayerLevelUp()
	{
		yield return new WaitForSecondsRealtime(0.5f);
		if (!Global.isPlayerLevelUp || playerLevelUpScreen.activeSelf || newCityUnlockLevelUpScreen.activeSelf)
		{
			yield break;
		}
		PlayerExperience.CalculatePlayerExperience();
		bool unlocks = PlayerExperience.PL == Global.unlockCasinoExperienceLevel && Global.isCasinoEnabled;
		for (int i = 1; i <= Global.totalCitiesImplemented; i++)
		{
			unlocks |= Global.unlockCityExperienceLevel[i] == PlayerExperience.PL;
		}
		GameObject screen = unlocks ? newCityUnlockLevelUpScreen : playerLevelUpScreen;
		screen.transform.parent.gameObject.SetActive(true);
		screen.SetActive(true);
		SoundManager.instance.PlaySFX(SoundState.SFX_GREAT_WIN);
		UpdateTreasury();
	}

	/// <summary>
	/// Closes the level-up screens and ends the pending level-up.
	/// </summary>
	public void DisableLevelUpScreen()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		playerLevelUpScreen.SetActive(false);
		newCityUnlockLevelUpScreen.SetActive(false);
		playerLevelUpScreen.transform.parent.gameObject.SetActive(false);
		Global.isPlayerLevelUp = false;
		UpdateTreasury();
	}

	/// <summary>
	/// A tap on a tutorial step shown over the menu moves it on, as a tap anywhere does.
	/// </summary>
	public void OnTapOnBoarding()
	{
		Global.isTapped = true;
	}
}
