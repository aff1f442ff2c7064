/*
 * Ties the boost popup's visibility to the HUD and sound state. Enabling the popup wires the combo
 * buy button, refreshes BoostUIHandler's labels and swaps the in-game HUD for the city-selection
 * menu HUD. Disabling it undoes each of those steps and turns sound effects back on.
 */
using UnityEngine;

public class BoostPopupEvent : MonoBehaviour
{

	static UnityEngine.Events.UnityAction asi;

	void OnEnable ()
	{
		// The combo listener is added on every enable and removed in OnDisable, so reopening the
		// popup does not stack duplicate handlers.
		BoostUIHandler.instance.BoostCBuyButton.onClick.AddListener (() => {
			BoostUIHandler.instance.BuyComboTimeBooster ();
		});
		BoostUIHandler.instance.UpdateBoostUI ();

		if (InGameState.instance != null) {
			// Hides the in-game HUD and its parent while the popup is open; OnDisable turns both
			// back on.
			InGameState.instance.inGameHUD.transform.parent.gameObject.SetActive (false);
			InGameState.instance.inGameHUD.SetActive (false);
		}
		if (CitySelectionState.instance != null) {
			// Shows the city-selection menu HUD while the popup is open; OnDisable hides it again.
			CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive (true);
			CitySelectionState.instance.menuHUD.SetActive (true);
		}	
	}

	void OnDisable ()
	{
		// Re-enables the SFX sources that BoostUIHandler.EnableBoostPopUp switched off, under the
		// same guard used there.
		if (Global.isSfxOn && SoundManager.instance.GetSFXAudioSources ().Length > 0) {
			for (int i = 0; i < SoundManager.instance.GetSFXAudioSources ().Length; i++) {
				SoundManager.instance.GetSFXAudioSources () [i].enabled = true;
			}
		}
		BoostUIHandler.instance.BoostInfoText.SetActive(false);
		// Clears both buy buttons; UpdateBoostUI re-adds the one-time handler the next time it
		// runs.
		BoostUIHandler.instance.BoostCBuyButton.onClick.RemoveAllListeners();
		BoostUIHandler.instance.BoostOBuyButton.onClick.RemoveAllListeners();
		if (InGameState.instance != null) {
			InGameState.instance.inGameHUD.transform.parent.gameObject.SetActive (true);
			InGameState.instance.inGameHUD.SetActive (true);
		}
		if (CitySelectionState.instance != null) {
			CitySelectionState.instance.menuHUD.transform.parent.gameObject.SetActive (false);
			CitySelectionState.instance.menuHUD.SetActive (false);
		}
	}
}
