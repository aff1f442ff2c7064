/*
 * Runs a time-limited seasonal offer. GetOfferDay checks server time, or the device clock, against
 * the event window and the player's conditions. It returns the day index and shows or hides the
 * offer buttons, HUD entries and popups. GetOfferID turns that day and the player's payer type
 * into a pack ID, which indexes InAppPurchaseScript's pack values and prices for the popup UI and
 * the purchase methods. PlayerPrefs flags record the last offer day, whether each popup has been
 * shown and whether the offer was ever seen, so each popup appears at most once per day or once
 * overall.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// One payer category's offer setup for a day; of these fields, GetOfferID reads only offerPack[0].
/// </summary>
[System.Serializable ]
public class PayerType
{
	private TypeOfPayer typeOfPayer;
	public string type;
	public PackRequested[] offerPack;
	public int[] offerPercent;
	public PackRequested[] offerPackInStoreOnly;
	public int[] storeOnlyOfferPercent;
	public int[] storeOnlyOfferValue;
	public string[] sku_offer;
}

[System.Serializable ]
public class OfferDay
{
	/// <summary>
	/// offerDay entries are indexed by the day number from GetOfferDay, and payerType by 0 for
	/// payers or 1 for non-payers.
	/// </summary>
	public string day;
	public PayerType[] payerType;
}

public class ChristmasOffer : MonoBehaviour
{
	/// <summary>
	/// Both strings are parsed with Convert.ToDateTime, so they are read in the current culture's
	/// date format.
	/// </summary>
	public static string startDateChristmasOffer = "12/12/2017 11:00:00";
	public static string endDateChristmasOffer = "01/01/2018 11:00:00";

	private static ChristmasOffer _instance;
	public OfferDay[] offerDay;
	public  GameObject  christmasEventDecorations;
	public GameObject christmasBG;
	public GameObject christmasOfferEventEndPopup;

	public  GameObject christmasOfferPopUp;
	public Text christmasOfferPackCoinValue;
	public Text christmasOfferPackGemValue;
	public Text christmasOfferPackCoinPrice;
	public Text christmasOfferPackGemPrice;
	public Text christmasOfferPackCoinExtraValue;
	public Text christmasOfferPackGemExtraValue;

	public GameObject[] christmasPriceLoadingIndicator;
	public GameObject christmasOfferButton;
	public GameObject christmasOfferButtonChallenge;

	public GameObject menuHUDCoinOffer;
	public GameObject menuHUDGemOffer;
	public IAPMenuUIElements iAPMenuUIElements;

	//increase every time buy same pack to notify if android market has not responded them display old price 
	public static int maxCountToBuyOffer = 5;

	public static int OfferBuyCounterDuringChristmas {
		get {
			return PlayerPrefs.GetInt ("OfferBuyCounterDuringChristmas", 0);
		}
		set {
			PlayerPrefs.SetInt ("OfferBuyCounterDuringChristmas", value);
		}
	}

	/// <summary>
	/// Holds the last offer day seen, -1 before any; a change resets
	/// AutoPopupShownForChristmasOffer, so the auto popup appears once per offer day.
	/// </summary>
	public static int PreOfferDay {
		get {
			return PlayerPrefs.GetInt ("PreOfferDay", -1);
		}
		set {
			PlayerPrefs.SetInt ("PreOfferDay", value);
		}
	}

	public static bool ChristmasOfferEventOverPopupShown {
		get {
			return PlayerPrefsX.GetBool ("ChristmasOfferEventOverPopupShown", false);
		}
		set {
			PlayerPrefsX.SetBool ("ChristmasOfferEventOverPopupShown", value);
		}
	}

	/// <summary>
	/// Set by DisplayChristmasOfferPopUp; GetOfferDay uses it to gate the offline branch and the
	/// event-over popup.
	/// </summary>
	public static bool IsChristmasOfferShownOnce {
		get {
			return PlayerPrefsX.GetBool ("IsChristmasOfferShownOnce", false);
		}
		set {
			PlayerPrefsX.SetBool ("IsChristmasOfferShownOnce", value);
		}
	}

	public static ChristmasOffer instance {
		get {
			if (_instance == null)
				_instance = FindObjectOfType<ChristmasOffer> ();
			
			return _instance;
		}
	}

	void Awake ()
	{
		if (_instance == null) {
			_instance = this;
		}
	}

	void Start ()
	{
	}

	public void CheckOfferSKUs (int oday)
	{
		InAppPurchaseScript.SetTypeOfPayer ();
		int payerIndex = 0;
		if (InAppPurchaseScript.typeOfPayer.Equals (TypeOfPayer.NonPayer)) {
			payerIndex = 1;
		}
	}

	public static bool AutoPopupShownForChristmasOffer {
		get {
			return PlayerPrefsX.GetBool ("AutoPopupShownForChristmasOffer", false);
		}
		set {
			PlayerPrefsX.SetBool ("AutoPopupShownForChristmasOffer", value);
		}
	}


	public bool isAutoShownChristmasPopup;

	//when day changes this will reset
	//when offer is valid
	public int GetOfferDay ()
	{
		// Returns the zero-based offer day inside the event window, or -1. As a side effect it
		// shows or hides the offer UI, and GetOfferID, SetChristmasOfferPopUpUI and both purchase
		// methods call it again each time.
		if (Global.isShowingDailyReward) {
			return -1;
		}

		if (!Global.isChristmasOfferEnabledOnServer) {
			return -1;
		}

		System.DateTime startDate = System.Convert.ToDateTime (startDateChristmasOffer);

		System.DateTime endDate = System.Convert.ToDateTime (endDateChristmasOffer);

		// A default DateTime means no server time has arrived yet, so the else branch falls back
		// to the device clock.
		if (SessionHandler.instance.currentTimeFromServer != new System.DateTime ()) {

			// The offer needs PlayerExperience.PL of at least 4, fewer than maxCountToBuyOffer
			// counted purchases, and server time between start and end inclusive.
			if (PlayerExperience.PL >= 4 && OfferBuyCounterDuringChristmas < maxCountToBuyOffer && startDate <= SessionHandler.instance.currentTimeFromServer && endDate >= SessionHandler.instance.currentTimeFromServer) {
				int offerDay = -1;

				// The day index spans at most the start month and the one after. Starting on day
				// 20 of a 30-day month gives 30 - 20 + 2 = 12 on day 2 of the next month, and 5 on
				// day 25 of the same month; that index must exist in offerDay.
				int totalDayInStartMonth = System.DateTime.DaysInMonth (startDate.Year, startDate.Month);
				if (startDate.Month != SessionHandler.instance.currentTimeFromServer.Month) {
					int remainDays = totalDayInStartMonth - startDate.Day;
					offerDay = remainDays + SessionHandler.instance.currentTimeFromServer.Day;
				} else {
					offerDay = SessionHandler.instance.currentTimeFromServer.Day - startDate.Day;
				}

				if (PreOfferDay != offerDay) {
					//reset popup flag
					PreOfferDay = offerDay;
					AutoPopupShownForChristmasOffer = false;
				}
				if (!AutoPopupShownForChristmasOffer) {
					// The flag is set before DisplayChristmasOfferPopUp because that call leads
					// back here through SetChristmasOfferPopUpUI and GetOfferID; with the flag
					// still false, it would recurse without end.
					AutoPopupShownForChristmasOffer = true;
					// Marks this display as automatic for the pitch ID chosen in
					// DisplayChristmasOfferPopUp.
					isAutoShownChristmasPopup = true;
					DisplayChristmasOfferPopUp ();
				}
				christmasOfferButton.SetActive (true);

				if (christmasOfferButtonChallenge != null) {
					christmasOfferButtonChallenge.SetActive (true);
				}

				menuHUDCoinOffer.SetActive (true);
				menuHUDGemOffer.SetActive (true);
				if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {
				}
				return offerDay;
			} else {
				// Outside the window, both paths hide the same UI. Only a player who has seen the
				// offer gets the one-time event-over popup, and only after the end time.
				if (IsChristmasOfferShownOnce) {
					DisableChristmasOfferPopUp ();
					christmasOfferButton.SetActive (false);
					if (christmasOfferButtonChallenge != null) {
						christmasOfferButtonChallenge.SetActive (false);
					}
					menuHUDCoinOffer.SetActive (false);
					menuHUDGemOffer.SetActive (false);
					if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {

					}
					if (endDate < SessionHandler.instance.currentTimeFromServer && !ChristmasOfferEventOverPopupShown) {
						EnableEventOverPopUp ();
					}
					return -1;
				}
				DisableChristmasOfferPopUp ();
				christmasOfferButton.SetActive (false);
				if (christmasOfferButtonChallenge != null) {
					christmasOfferButtonChallenge.SetActive (false);
				}
				menuHUDCoinOffer.SetActive (false);
				menuHUDGemOffer.SetActive (false);
				if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {

				}
				return -1;
			}
		} else {
			// On the device clock, the offer shows only when IsChristmasOfferShownOnce is already
			// set and the event-over popup has not appeared; an auto popup shown here is not
			// marked automatic.
			if (!ChristmasOfferEventOverPopupShown && IsChristmasOfferShownOnce && PlayerExperience.PL >= 4 && OfferBuyCounterDuringChristmas < maxCountToBuyOffer && startDate <= System.DateTime.Now && endDate >= System.DateTime.Now) {
				int offerDay = -1;

				int totalDayInStartMonth = System.DateTime.DaysInMonth (startDate.Year, startDate.Month);
				if (startDate.Month != System.DateTime.Now.Month) {
					int remainDays = totalDayInStartMonth - startDate.Day;
					offerDay = remainDays + System.DateTime.Now.Day;
				} else {
					offerDay = System.DateTime.Now.Day - startDate.Day;
				}

				if (PreOfferDay != offerDay) {
					//reset popup flag
					PreOfferDay = offerDay;
					AutoPopupShownForChristmasOffer = false;
				}
				if (!AutoPopupShownForChristmasOffer) {
					AutoPopupShownForChristmasOffer = true;
					DisplayChristmasOfferPopUp ();
				}
				christmasOfferButton.SetActive (true);

				if (christmasOfferButtonChallenge != null) {
					christmasOfferButtonChallenge.SetActive (true);
				}

				menuHUDCoinOffer.SetActive (true);
				menuHUDGemOffer.SetActive (true);
				if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {
				}
				return offerDay;
			} else {
				if (IsChristmasOfferShownOnce) {
					DisableChristmasOfferPopUp ();
					christmasOfferButton.SetActive (false);
					if (christmasOfferButtonChallenge != null) {
						christmasOfferButtonChallenge.SetActive (false);
					}
					menuHUDCoinOffer.SetActive (false);
					menuHUDGemOffer.SetActive (false);
					if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {

					}
					if (endDate < System.DateTime.Now && !ChristmasOfferEventOverPopupShown) {
						EnableEventOverPopUp ();
					}
					return -1;
				}
				DisableChristmasOfferPopUp ();
				christmasOfferButton.SetActive (false);
				if (christmasOfferButtonChallenge != null) {
					christmasOfferButtonChallenge.SetActive (false);
				}
				menuHUDCoinOffer.SetActive (false);
				menuHUDGemOffer.SetActive (false);
				if (MenuSystem.instance.GetComponent<SlotMachineState> ()) {

				}
				return -1;
			}
		}
	}



	//we will call specific there to match offer id & purchaseValueForCoinPack id
	public void PurchaseCoinItem ()
	{
		// Only offer IDs 4 and 2 start a purchase; -1 or any other ID does nothing.
		int offerID = GetOfferID ();
		switch (offerID) {
		case 4:
			InAppPurchaseScript.instance.PurchaseCoinItem (4);
			break;
		case 2:
			InAppPurchaseScript.instance.PurchaseCoinItem (2);
			break;
		}
	}

	public void PurchaseGemItem ()
	{
		int offerID = GetOfferID ();
		switch (offerID) {
		case 4:
			InAppPurchaseScript.instance.PurchaseGemItem (4);
			break;
		case 2:
			InAppPurchaseScript.instance.PurchaseGemItem (2);
			break;
		}
	}

	public void SetChristmasOfferPopUpUI ()
	{
		int offerID = GetOfferID ();
		if (offerID != -1) {
			// "N0" formats with group separators and no decimals, e.g. 12500 becomes "12,500" in
			// an English culture; the value and extra-value texts get the same number.
			christmasOfferPackCoinValue.text = InAppPurchaseScript.purchaseValueForCoinPack [offerID].coins.ToString ("N0");
			christmasOfferPackCoinExtraValue.text = InAppPurchaseScript.purchaseValueForCoinPack [offerID].coins.ToString ("N0");
			christmasOfferPackGemValue.text = InAppPurchaseScript.purchaseValueForGemPack [offerID].gems.ToString ("N0");		
			christmasOfferPackGemExtraValue.text = InAppPurchaseScript.purchaseValueForGemPack [offerID].gems.ToString ("N0");
			StartCoroutine (CheckIAPPriceLocalisedForChristmas ());
		}
	}

	/// <summary>
	/// Shows the loading indicators until a price is available, then fills both price labels with
	/// the same text. Online it reads InAppPurchaseScript.localizedPriceValue at offerID; offline
	/// it reads the IAP menu's price label at offerID.
	/// </summary>
	IEnumerator CheckIAPPriceLocalisedForChristmas ()
	{
		int offerID = GetOfferID ();
		if (offerID != -1) {
			for (int i = 0; i < christmasPriceLoadingIndicator.Length; i++) {
				christmasPriceLoadingIndicator [i].SetActive (true);
			}
			if (MenuSystem.CheckInternetConnection ()) {
				// The wait compares against the text "null", not a null reference, and polls each
				// frame until the entry changes.
				yield return new WaitUntil (() => InAppPurchaseScript.localizedPriceValue [offerID] != "null");
				christmasOfferPackCoinPrice.text = InAppPurchaseScript.localizedPriceValue [offerID];
				christmasOfferPackGemPrice.text = InAppPurchaseScript.localizedPriceValue [offerID];

				for (int i = 0; i < christmasPriceLoadingIndicator.Length; i++) {
					christmasPriceLoadingIndicator [i].SetActive (false);
				}
			} else {
				yield return new WaitUntil (() => iAPMenuUIElements.priceLabel [offerID].text != "null");
				christmasOfferPackCoinPrice.text = iAPMenuUIElements.priceLabel [offerID].text;
				christmasOfferPackGemPrice.text = iAPMenuUIElements.priceLabel [offerID].text;

				for (int i = 0; i < christmasPriceLoadingIndicator.Length; i++) {
					christmasPriceLoadingIndicator [i].SetActive (false);
				}
			}
		}
	}

	public void DisplayChristmasOfferPopUp ()
	{
		// An automatic display takes priority; otherwise the not-enough-currency pitch applies if
		// MainMenuState flags it, and the regular call-to-action if not.
		if (!isAutoShownChristmasPopup && !MainMenuState.instance.isNotEnoughCurrencyPitch) {
			Global.pitchID = "Special Offer Cta";
		} else if (isAutoShownChristmasPopup) {
			Global.pitchID = "Auto Popup Pitch";
		} else {
			Global.pitchID = "Not Enough Currency Pitch";
		}
		// Cleared right away so later manual opens are not tagged as automatic.
		isAutoShownChristmasPopup = false;
        if (!IsChristmasOfferShownOnce) {
            IsChristmasOfferShownOnce = true;
        }
        SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		christmasOfferPopUp.SetActive (true);
		christmasBG.SetActive (true);
		christmasEventDecorations.SetActive (true);
		SetChristmasOfferPopUpUI ();
	}

	public void DisableChristmasOfferPopUp ()
	{
		// The tap sound plays only if the popup was open, so GetOfferDay can hide it silently.
		if (christmasOfferPopUp.activeSelf) {
			SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		}
		christmasOfferPopUp.SetActive (false);
		christmasBG.SetActive (false);
		christmasEventDecorations.SetActive (false);
	}

	public int GetOfferID ()
	{
		int offerDay = GetOfferDay ();
		if (offerDay != -1) {
			int payerIndex = 0;
			// Non-payers use index 1 and everyone else index 0. The first pack maps coinpack5 to
			// ID 4, coinpack3 to ID 2 and any other pack to -1.
			if (InAppPurchaseScript.typeOfPayer.Equals (TypeOfPayer.NonPayer)) {
				payerIndex = 1;
			}
			PackRequested pack = this.offerDay [offerDay].payerType [payerIndex].offerPack [0];
			switch (pack) {
			case PackRequested.christmasOffer_coinpack5:
				return 4;
			case PackRequested.christmasOffer_coinpack3:
				return 2;
			default:
				return -1;
			}
		}
		return -1;
	}


	public void DisableEventOverPopUp ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		christmasBG.SetActive (false);
		christmasOfferEventEndPopup.SetActive (false);
	}

	public void EnableEventOverPopUp ()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		christmasBG.SetActive (true);
		christmasOfferEventEndPopup.SetActive (true);
		// Stored so the event-over popup is shown only once.
		ChristmasOfferEventOverPopupShown = true;
	}
}
