/*
 * Drives the time-boost popup shown during a level. EnableBoostPopUp pauses time and opens it, and
 * UpdateBoostUI fills in prices and counts and wires the one-time button. The buy and use methods
 * spend GameManager.TG or GameManager.TB. Buying or using a one-time boost ends in
 * closeBoosterPopUp, which unpauses and adds boostTime to the level timer, while buying a combo
 * only adds to GameManager.TB. Each purchase fills the Global analytics fields and then sends a
 * currency_sunk event. Declining through DisableBoostPopUp unpauses and shows the result screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

[System.Serializable]
public class BoosterCountData
{
	public int boosterCount;
	public bool isBoosterEnabled;
}

public class BoostUIHandler : MonoBehaviour
{
	public Transform useButton;
	public Transform getButton;
	public Transform gemHUD;

	/// <summary>
	/// boostTime is the number of seconds added to LevelData.levelTimer per boost; both prices are
	/// checked against GameManager.TG and subtracted from it.
	/// </summary>
	public static float boostTime = 30;
	public static int oneTimeBoostPrice = 2;
	public static int comboTimeBoostprice = 35;
	/// <summary>
	/// comboTimeBoostCount is added to GameManager.TB for each combo purchase, e.g. TB 0 becomes 20
	/// for a price of 35.
	/// </summary>
	public static int comboTimeBoostCount = 20;

	/// <summary>
	/// Stored through PlayerPrefsX, so the first-time info text is shown only once across sessions.
	/// </summary>
	public static bool isBoosterInfoTextShown
	{
		get
		{
			return PlayerPrefsX.GetBool("isBoosterInfoTextShown",false);
		}
		set
		{
			PlayerPrefsX.SetBool("isBoosterInfoTextShown",value);
		}
	}

	public static BoosterCountData boosterCountData = new BoosterCountData();
	public Text BoostOMultiplier;
	public GameObject BoostOCost;
	public Text BoostOCountTxt;
	public Button BoostOBuyButton;
	public Text BoostOBuyButtonTxt;

	public Text BoostCMultiplier;
	public GameObject BoostCCost;
	public Text BoostCCountTxt;
	public Button BoostCBuyButton;
	public Text BoostCBuyButtonTxt;
	
	public GameObject BoostPopUp;

	public Text BoostTimeLabel;
	public GameObject BoostInfoText;

	public Text comboPriceText;
	public Text boostPriceText;

	private static BoostUIHandler _instance;

	public static BoostUIHandler instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<BoostUIHandler> ();

			return _instance;
		}
	}

	/// <summary>
	/// The one-time button's old listener is removed first, so exactly one handler stays attached.
	/// When GameManager.TB is zero or less, the button shows the price and buys; otherwise it hides
	/// the cost and uses a boost.
	/// </summary>
	public void UpdateBoostUI ()
	{

		comboPriceText.text = comboTimeBoostprice.ToString ();
		BoostCCountTxt.text = Localization.ReplaceLocalize ("getBoosts", "[]", comboTimeBoostCount.ToString ());
		BoostOCountTxt.text = Localization.Get ("youHave") + GameManager.TB;
		BoostOBuyButton.onClick.RemoveAllListeners ();
		if (GameManager.TB <= 0) {
			boostPriceText.text = oneTimeBoostPrice.ToString ();
			BoostOBuyButtonTxt.text = Localization.Get ("get");
			BoostOCost.SetActive (true);
			BoostOBuyButton.onClick.AddListener (() => {
				BuyOneTimeBooster ();
			});
		} else {
			BoostOBuyButtonTxt.text = Localization.Get ("use");
			BoostOCost.SetActive (false);
			BoostOCountTxt.text = Localization.Get ("youHave") + GameManager.TB;
			BoostOBuyButton.onClick.AddListener (() => {
				UseOneTimeBooster ();
			});
		}
	}

	public void EnableBoostPopUp() {
		if (!isBoosterInfoTextShown) {
			BoostInfoText.SetActive(true);
			isBoosterInfoTextShown = true;
		}
		// Pauses gameplay; closeBoosterPopUp and DisableBoostPopUp set timeScale back to 1.
		Time.timeScale = 0;
		// Sound effects are disabled while paused; BoostPopupEvent.OnDisable re-enables them under
		// the same guard.
		if (Global.isSfxOn && SoundManager.instance.GetSFXAudioSources().Length > 0) {
			for (int i=0; i< SoundManager.instance.GetSFXAudioSources().Length; i++) {
				SoundManager.instance.GetSFXAudioSources()[i].enabled = false;
			}
		}
		BoostPopUp.SetActive(true);
	}

	public void OnClickInfoText(){
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		if(!BoostInfoText.activeSelf){
			BoostInfoText.SetActive(true);
		}else{
			BoostInfoText.SetActive(false);
		}
	}

	public void UseOneTimeBooster ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		// Plays the coin animation when GameManager.TB is zero or less, then decrements TB in
		// either case before applying the boost.
		if (GameManager.TB <= 0) {
			GenerateCollectableCoins.instance.GenerateGolds (2, gemHUD.position, useButton.position);
		}
		GameManager.TB --;
		UseBooster ();
	}

	public void BuyOneTimeBooster ()
	{
		// Spends GameManager.TG and applies the boost at once without touching GameManager.TB,
		// e.g. TG 10 becomes 8; if TG is too low, the mini store opens instead.
		if (GameManager.TG >= oneTimeBoostPrice) {
			GameManager.TG -= oneTimeBoostPrice;
			
			//analytic info for currency sink
			Global.sinkType = "Booster Purchase";
			Global.pcSunk = oneTimeBoostPrice.ToString ();
			Global.gcSunk = "0";
			Global.gcSunkDouble = 0.0f;
			Global.pcSunkDouble = oneTimeBoostPrice;
			// Builds a label such as "<city name> Lev3" from
			// CitySelectionState.cityNamesForAnalytics indexed by Global.cityID, which must be in
			// range.
			Global.upgradeName = string.Empty + CitySelectionState.cityNamesForAnalytics [Global.cityID] + " Lev" + Global.levelNumber;
			Global.itemCurrentUpgradeLevel = 0;
			
			// The Global fields above must be filled before this call sends the currency_sunk
			// event.
			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury ();
			GenerateCollectableCoins.instance.GenerateGolds (2, gemHUD.position, useButton.position);
			UseBooster ();
		} else {
			MiniStoreScript.instance.DisplayMiniStore ();
		}
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
	}

	public void BuyComboTimeBooster ()
	{
		// A combo purchase only adds to GameManager.TB and refreshes the UI, which switches the
		// one-time button to "use"; the popup stays open.
		if (GameManager.TG >= comboTimeBoostprice) {
			GameManager.TG -= comboTimeBoostprice;
			GameManager.TB += comboTimeBoostCount;
			
			//analytic info for currency sink
			Global.sinkType = "Booster Purchase";
			Global.pcSunk = comboTimeBoostprice.ToString ();
			Global.gcSunk = "0";
			Global.gcSunkDouble = 0.0f;
			Global.pcSunkDouble = comboTimeBoostprice;
			Global.upgradeName = string.Empty + CitySelectionState.cityNamesForAnalytics [Global.cityID] + " Lev" + Global.levelNumber;
			Global.itemCurrentUpgradeLevel = 0;
			
			AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.currency_sunk);
			MainMenuState.instance.UpdateTreasury ();
			instance.UpdateBoostUI ();
			GenerateCollectableCoins.instance.GenerateGolds (2, gemHUD.position, getButton.position);
		} else {
			MiniStoreScript.instance.DisplayMiniStore ();
		}
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
	}

	void UseBooster ()
	{
		StartCoroutine (closeBoosterPopUp ());
	}

	IEnumerator closeBoosterPopUp ()
	{
		// timeScale is restored first because WaitForSeconds runs on scaled time and would never
		// finish at timeScale 0.
		Time.timeScale = 1;
		if (GameManager.TB <= 0) {
			yield return new WaitForSeconds (1.5f);
		} else {
			yield return new WaitForSeconds (0.1f);
		}
		// Time is added only when the level clock has run out and customers remain: boostTime (30
		// by default) goes onto LevelData.levelTimer and the popup closes. Otherwise the popup
		// stays open.
		if (GameManager.instance.timeRemaining < 0 && !GameManager.instance.allCustDone) {
			LevelData.levelTimer += boostTime;
			GameManager.canGoInside = true;
			BoostPopUp.SetActive (false);
		}
	}

	public void DisableBoostPopUp() {
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		Time.timeScale = 1;
		BoostPopUp.SetActive(false);
		// Declining the boost unpauses the game and goes straight to the result screen.
		GameManager.instance.ShowResultSreen(GameManager.instance.customersWentForShowResult);
	}
}
