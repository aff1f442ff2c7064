using UnityEngine;

public partial class OnBoarding : MonoBehaviour {

	/// <summary>
	/// During play the tap hand stays only on a step that has its own hand placeholder; defaultID or
	/// a step without one puts the hand back under the onboarding object, hidden.
	/// </summary>
	public void SetHandTapPosition (InGameBoardingIDs id) {
		if (id == InGameBoardingIDs.defaultID || (inGameOnBoardingObjs [(int)id].transform.Find ("Tapping_Hand_Right") == null
			&& inGameOnBoardingObjs [(int)id].transform.Find ("Tapping_Hand_Left") == null)) {
			handTapObject.transform.SetParent (transform);
			handTapObject.SetActive (false);
		}
	}

	/// <summary>
	/// Ends the current onboarding step and lets the level run again: time, timer and taps back to
	/// normal, and no step current.
	/// </summary>
	public void SwitchOffBoardingAndStartLevel () {
		onBoardingPlaying = false;
		disableTimer = false;
		Time.timeScale = 1;
		Global.isTapped = false;
		hourGlassObject.SetActive (false);
		currentBoardingID = InGameBoardingIDs.defaultID;
	}

	/// <summary>
	/// Relocalizes the onboarding texts after a language change.
	/// </summary>
	public void LocalizeAgainOnboarding () {
		foreach (GameObject obj in inGameOnBoardingObjs) {
			foreach (UiLocalize text in obj.GetComponentsInChildren<UiLocalize> (true)) {
				text.CheckLocalization ();
			}
		}
	}
}
