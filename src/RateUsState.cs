/*
 * Handles the buttons of the rate-us popup. Each button plays the tap sound and starts a coroutine
 * that waits for that sound to end, then hides LevelResultState's RateUspopup and shows its
 * menuHUD. The rate button first opens GameLink. The maybe-later button also builds a feedback
 * mail from the MailText resource and opens it as a mailto link.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RateUsState : MonoBehaviour {
	/// <summary>
	/// URL opened by the rate button; as a public field it is set on the component.
	/// </summary>
	public string GameLink;
	/// <summary>
	/// Only assigned inside SendMailForDeleteProfile, just before the mailto link is built.
	/// </summary>
	string mailSubject;

	public void Rateus_btn()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		StartCoroutine (RateUs (GameLink));
	}
	public void MaybeLater_btn()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		StartCoroutine (MaybeLater ());
	}
	public void close_btn()
	{
		SoundManager.instance.PlaySFX (SoundState.SFX_BUTTON_TAP);
		StartCoroutine (OnClickCloseButton ());
	}
	IEnumerator RateUs (string Link) {
		// WaitUntil checks once per frame, so the tap sound plays to its end before the URL opens
		// or the popup closes.
		yield return new WaitUntil (() => SoundManager.instance.sfxSource.isPlaying == false);
		Application.OpenURL (Link);
		MenuSystem.instance.GetComponent<LevelResultState> ().RateUspopup.SetActive (false);
		MenuSystem.instance.GetComponent<LevelResultState> ().menuHUD.SetActive (true);
	}
	IEnumerator MaybeLater () {
		yield return new WaitUntil (() => SoundManager.instance.sfxSource.isPlaying == false);
		MenuSystem.instance.GetComponent<LevelResultState> ().RateUspopup.SetActive (false);
		MenuSystem.instance.GetComponent<LevelResultState> ().menuHUD.SetActive (true);
		// Runs after the popup is already hidden, so the mail client opens over the menu HUD.
		SendMailForDeleteProfile ();
	}
	IEnumerator OnClickCloseButton () {
		yield return new WaitUntil (() => SoundManager.instance.sfxSource.isPlaying == false);
		MenuSystem.instance.GetComponent<LevelResultState> ().RateUspopup.SetActive (false);
		MenuSystem.instance.GetComponent<LevelResultState> ().menuHUD.SetActive (true);
	}
	void SendMailForDeleteProfile () {
		string email = WWW.EscapeURL ("support@gamestudio.example");
		TextAsset mailData = (Resources.Load ("MailText")) as TextAsset;
		if (mailData == null) mailData = (Resources.Load ("MailText")) as TextAsset;
		// The tracker ID is recalculated before any placeholder is filled in.
		AnalyticsManager.instance.CalculateTrackerID ();
		string body = mailData.text;
		// The four parts are joined as strings with no separator.
		string UDID = Global.udidForAmazonaPart1.ToString () + Global.udidForAmazonaPart2.ToString () + Global.udidForAmazonaPart3.ToString () + Global.udidForAmazonaPart4.ToString ();
		body = body.Replace ("ReplaceTime", System.DateTime.Now.ToString ());
		body = body.Replace ("ReplaceGameVersion", ServerDataHandler.instance.buildVersionNumber.ToString ());
		body = body.Replace ("ReplacePlatform", "" + SystemInfo.operatingSystem);
		body = body.Replace ("ReplaceDevice", "" + SystemInfo.deviceModel);
		body = body.Replace ("ReplaceUIID", "" + UDID);
		body = body.Replace ("ReplaceFBID", "" + FacebookManager.userId);
		body = body.Replace ("ReplaceGoogleID", "" + Social.localUser.id);
		body = body.Replace ("ReplaceFCMRegisterationID", "" + FirebaseAnalyticsEvents.FirebaseToken);
		body = body.Replace ("ReplaceGAID", "" + Global.guID);
		// With no PBManager user, the ReplaceUserMode and ReplaceUserID tokens are left in the
		// body as written.
		if (Miveria.PBManager.User != null) {
			body = body.Replace ("ReplaceUserMode", "" + Miveria.PBManager.User.mode);
			body = body.Replace ("ReplaceUserID", "" + Miveria.PBManager.User.id);
		}
		SessionHandler.instance.SaveSessionData ();
		// CalculateOptimalTime gets the moment one day from now, and its return value is added to
		// the current time as seconds.
		System.DateTime OptimalTimeForReminder = System.DateTime.Now.AddSeconds (SessionHandler.instance.CalculateOptimalTime (System.DateTime.Now.AddDays (1)));
		var UTCoffset = System.TimeZone.CurrentTimeZone.GetUtcOffset (System.DateTime.Now);
		double totalSecondsoffset = UTCoffset.TotalSeconds;
		var NewOffset = OptimalTimeForReminder - System.DateTime.Now;
		double totalSecondsNew = NewOffset.TotalSeconds;
		// Subtracting Now and adding the difference back to a fresh Now gives about the same time
		// as OptimalTimeForReminder, formatted with Convert.ToString.
		body = body.Replace ("ReplaceOptimalTime", "" + System.Convert.ToString (System.DateTime.Now.AddSeconds (totalSecondsNew)));
		mailSubject = "Feedback mail";
		Application.OpenURL ("mailto:" + email + "?subject=" + WWW.EscapeURL (mailSubject).Replace ("+", "%20") + "&body=" + WWW.EscapeURL (body).Replace ("+", "%20"));
	}
}
