/*
 * Bridges Unity to Java classes on Android through AndroidJavaClass calls: an account check,
 * install-referrer parsing, toasts, gallery, local notifications, sharing and mail. The singleton
 * is set by the first Awake, or found lazily with FindObjectOfType. ShowToast stores the message
 * and duration in fields, then posts CallUIToast to the UI thread, which builds the Java toast
 * from that shared state; CancelToast cancels the last toast built. SendNotification clears
 * pending notifications before scheduling one, with its ID offset by the selected language.
 */
using UnityEngine;
using System.Collections;

public class AndroidNative : MonoBehaviour
{
		private static AndroidNative _instance;

		/// <summary>
		/// Returns null when no AndroidNative exists in the loaded scenes.
		/// </summary>
		public static AndroidNative instance {
				get {
						if (_instance == null) {
								_instance = FindObjectOfType<AndroidNative> ();
						}
			
						return _instance;
				}
		}

		void Awake ()
		{
				// Only the first instance is kept; later components stay alive but are not
				// returned by instance.
				if (_instance == null) {
						_instance = this;
				}
		}

		private AndroidJavaObject toast;
		private string toastMessage;
		/// <summary>
		/// Multiplier that gives each language its own block of 30 notification IDs (see
		/// SendNotification).
		/// </summary>
		private int notifIDOffset = 30;

		private string mainActivity = "com.unity3d.player.UnityPlayerActivity";
		/// <summary>
		/// Holds the name of a static int field on android.widget.Toast, which CallUIToast reads
		/// with GetStatic.
		/// </summary>
		private string toastDuration = "LENGTH_SHORT";

		public string referrerData = string.Empty;
		/// <summary>
		/// The text "null", not a null reference, marks a missing referrer value.
		/// </summary>
		public string acquisitionSource = "null";
		public string medium = "null";


		public bool IsGoogleAccountAdded ()
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				bool b = nativeClass.CallStatic<bool> ("hasDeviceGoogleAccount");

				return b;
		}

		public void SendReferrerData ()
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.ReferrerListner");
				referrerData = nativeClass.CallStatic<string> ("getReferrerData");

				// Expects at least two '&'-separated pairs, each holding '='; a missing part is
				// stored as "null".
				if (!string.IsNullOrEmpty (referrerData)) {
						// Example: "utm_source=google&utm_medium=cpc" gives acquisitionSource
						// "google" and medium "cpc"; "utm_source=abc" alone gives medium "null";
						// in "a=b=c" only "b" is kept.
						string[] reffererData_split1 = referrerData.Split ('&');

						string[] utmSource_split = reffererData_split1 [0].Split ('=');
						string[] utmMedium_split = reffererData_split1.Length > 1 ? reffererData_split1 [1].Split ('=') : new string[0];

						acquisitionSource = utmSource_split.Length > 1 ? utmSource_split [1] : "null";
						medium = utmMedium_split.Length > 1 ? utmMedium_split [1] : "null";
				} else {
						acquisitionSource = "null";
						medium = "null";
				}
		}

		public void ShowToast (string toastMessage, bool isShortDuration)
		{
			
				if (isShortDuration) {
						toastDuration = "LENGTH_SHORT";
				} else {
						toastDuration = "LENGTH_LONG";
				}


				AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		
				// Kept in a field because the runnable takes no arguments, so a second ShowToast
				// before CallUIToast runs replaces the text.
				this.toastMessage = toastMessage;
		
				// Android toasts must be created on the UI thread, so the work is posted there
				// instead of being done on Unity's thread.
				activity.Call ("runOnUiThread", new AndroidJavaRunnable (CallUIToast));
		}
	
		private void CallUIToast ()
		{
				AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
		
				AndroidJavaObject context = activity.Call<AndroidJavaObject> ("getApplicationContext");
		
				AndroidJavaClass toastClass = new AndroidJavaClass ("android.widget.Toast");
		
				AndroidJavaObject javaString = new AndroidJavaObject ("java.lang.String", toastMessage);
		
		
				// Arabic text is reshaped with ArabicFixer so it displays correctly in the native
				// toast.
				if (Global.oldLanguageSelected == "Arabic") {
						javaString = new AndroidJavaObject ("java.lang.String", ArabicSupport.ArabicFixer.Fix (toastMessage, false, false));
				}
		
				// GetStatic reads the Toast.LENGTH_SHORT or LENGTH_LONG constant named by
				// toastDuration; the result is kept so CancelToast can reach it.
				toast = toastClass.CallStatic<AndroidJavaObject> ("makeText", context, javaString, toastClass.GetStatic<int> (toastDuration));
				toast.Call ("show");

		}

		public void CancelToast ()
		{
				// Before any toast has been built this does nothing.
				if (toast != null) {
						toast.Call ("cancel");
				}
		}

		//This method will allow to open galary or photostream
		public void OpenGallery ()
		{
				//code for opening gallery
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				nativeClass.CallStatic ("showGallery");
		}

		IEnumerator LoadImage (string imagePath)
		{
		
				// Start a download of the given URL
				var www = new WWW ("file:///" + imagePath);
		
		
				// Suspends the coroutine until the local file load finishes; error is null on
				// success.
				yield return www;
		
				// assign the downloaded image to sprite
				if (www.error == null) {
						Texture2D texture = www.texture;
						Sprite newSprite = Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (0.5f, 0.5f));
			
						Texture downloadedTexture = www.texture;
				}
		}

		public void ImagePickerCallback (string result)
		{
		}

		//setting notification for android
		public void SendNotification (string name, string title, string message, int secondsFromNow, int notificationId, string mainActivity, string largeIconResource, string smallIconResource, string soundResource, string imagePath, bool vibrate)
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.NotificationHandler");
				// All pending notifications from NotificationHandler are cleared before this one
				// is set.
				instance.CancelAllNotification ();
				if (Global.oldLanguageSelected == "Arabic") {
						// Title and message are used as Localization keys; for Arabic the
						// localized text is also reshaped.
						title = ArabicSupport.ArabicFixer.Fix (Localization.Get (title), false, false);
				} else {
						title = Localization.Get (title);
				}
				if (Global.oldLanguageSelected == "Arabic") {
						message = ArabicSupport.ArabicFixer.Fix (Localization.Get (message), false, false);
				} else {
						message = Localization.Get (message);
				}
				// Example: language value 2 and notificationId 5 give 2 * 30 + 5 = 65; IDs from
				// different languages stay apart only while notificationId is within 0 to 29.
				notificationId = ((int)SettingScript.languageSelected) * notifIDOffset + notificationId;
				nativeClass.CallStatic ("setNotification", name, title, message, secondsFromNow, notificationId, this.mainActivity, largeIconResource, smallIconResource, soundResource, imagePath, vibrate, 0);
		}

		/// <summary>
		/// Cancels the all notification.
		/// </summary>
		public void CancelAllNotification ()
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.NotificationHandler");
				nativeClass.CallStatic ("cancelAllNotification");

		}

		/// <summary>
		/// Cancels the pending notification.
		/// </summary>
		/// <param name="notificationID">Notification ID.</param>
		public void CancelPendingNotification (int notificationID)
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.NotificationHandler");
				nativeClass.CallStatic ("cancelPendingNotification", notificationID);
		}

		private string status = "Nothing";

		/// <summary>
		/// Gets the notification ID.
		/// </summary>
		/// <returns>The notification ID.</returns>
		public int GetNotificationID ()
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.NotificationHandler");
				int ID = nativeClass.CallStatic<int> ("getNotificationID");
				// Records the last fetched ID as text.
				status = ID.ToString ();
				return ID;
		}

		public void NotificationSetCallback (string result)
		{
		}

		//This method allows to share text
		public void ShareText (string subject, string message, string shareTitle)
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				nativeClass.CallStatic ("shareText", subject, message, shareTitle);
				
		}

		//This method allows to share text on Whatsapp
		public void ShareTextOnWhatsapp ()
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				// The fixed strings are packed into a single string array argument.
				nativeClass.CallStatic ("shareTextOnWhatsapp", new string[] { "Test Subject", "Test Body", "Test Title" });
				
		}

		public void ShareImage (string subject, string message, string imagePath, string shareTitle)
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				
				// The four values go to Java as one string array in this order.
				nativeClass.CallStatic ("shareImage", new string[] { subject, message, imagePath, shareTitle });
		}

		public void SendAnalytics (string sendTo, string filePath)
		{
				AndroidJavaClass nativeClass = new AndroidJavaClass ("com.solvalor.android.AndroidNative");
				
				// The subject and body text are fixed; the caller supplies only the recipient and
				// the attachment path.
				nativeClass.CallStatic ("sendMail", "Flurry Analytics", sendTo, "PFA Flurry Analytics File", filePath);
		}


		public void AndroidNativeCallback (string result)
		{
		}





}
