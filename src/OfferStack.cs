/*
 * Sells one in-app product from a store offer panel. PurchaseIAP records the panel's SKU and bonus
 * texts in shared static fields and sends analytics. It then starts a coroutine that waits for the
 * tap sound to end, checks the connection and starts the purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OfferStack : MonoBehaviour
{
	public Image comboStackBG;
	public Text timerText;
	public Text comboTitle;
	public Image coinImage;
	public Image gemImage;
	public Text coinAmountText;
	public Text gemAmountText;
	public Text coinBonusAmountText;
	public Text gemBonusAmountText;
	public GameObject[] coinMultiplierObjects;
	public GameObject[] gemMultiplierObjects;
	public Text buyPrice;
	public string sku;
	public Text offerLimit;
	public GameObject limit;

	public void PurchaseIAP ()
	{
		SoundManager.instance.PlaySFX(SoundState.SFX_BUTTON_TAP);
		InAppPurchaseScript.tapItemSKU = InAppPurchaseScript.productSKU = sku;
		// Bonus values are copied as the displayed text; a Text that is not assigned yields '0'.
		Global.sKUGCValue = coinBonusAmountText == null ? "0" : coinBonusAmountText.text;
        Global.sKUPCValue = gemBonusAmountText == null ? "0" : gemBonusAmountText.text;
		AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.iap_gp_transaction_initated);
		AnalyticsManager.instance.SendAnalyticsEvent (AnalyticsManager.AnalyticsEventName.store_iap_cta_tapped);
		StartCoroutine (PurchaseAfterSound ());
	}

	IEnumerator PurchaseAfterSound ()
	{
		// Waits while the shared SFX source is playing, whatever clip it holds, so the purchase
		// starts after the tap sound.
		yield return new WaitUntil(() => !SoundManager.instance.sfxSource.isPlaying);
	
		if (!MenuSystem.CheckInternetConnection ()) {
			MainMenuState.instance.ShowNoInternetPopup ();
		} else {
			// The operation timer, its start time and the loading screen are all set before
			// BuyConsumable is called.
			InAppPurchaseScript.instance.isOperationTimerStart = true;
            InAppPurchaseScript.instance.operationStartTime = SessionHandler.instance.currentTimeFromServer;
			InAppPurchaseScript.instance.thanksGivingEvent.loadingScreen.SetActive(true);
   			ServerIAPHandler.Instance.BuyConsumable (sku);
		}
	}
}
