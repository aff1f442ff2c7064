/*
 * Bridges Unity to an Android Java permission manager and keeps each permission's outcome as
 * persisted flags. GrantPermission and GrantPermissionStatus set up the Java class and the current
 * activity on first use, then pass the permission's enum number to a Java static method. The two
 * private callback methods parse colon-separated result messages. They update three PlayerPrefsX
 * flags per permission (granted, denied, never ask), plus status strings in Global and a few
 * ServerDataHandler values. The instance, the Java handles and the flags are static and shared by
 * all callers, so initialize must run before any Java call; both request methods make sure of
 * that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NukePermissionGranter : MonoBehaviour {
 public static Action<bool> PermissionRequestCallback = null; 
	static NukePermissionGranter instance = null;
 	/// <summary>
 	/// Set true only when a callback reports ERROR:PERMISSION_DENIED; nothing in this class resets
 	/// it.
 	/// </summary>
 	public static bool showPermissionPopup;
	/// <summary>
	/// Set by initialize once the Java handles exist; the request methods run initialize again
	/// while this is false or the instance is gone.
	/// </summary>
	static bool initialized = false;

	/// <summary>
	/// Null until initialize fills them, so Java calls must go through the request methods, which
	/// initialize first.
	/// </summary>
	static AndroidJavaClass nukePermissionGranterClass = null;
	static AndroidJavaObject activity = null;

	/// <summary>
	/// Each member's number is what the Java side receives: WRITE_EXTERNAL_STORAGE is 0 up to
	/// GET_ACCOUNTS at 4, so reordering or inserting members changes the numbers sent. CAMERA has
	/// no matching string constant, so no callback message changes a flag for it.
	/// </summary>
	public enum NukeAndroidPermission {
		WRITE_EXTERNAL_STORAGE,
		READ_PHONE_STATE,
		ACCESS_FINE_LOCATION,
		CAMERA,
		GET_ACCOUNTS
	}

	private  string status ="NBothing";

	/// <summary>
	/// First fields of callback messages that name a permission; they match the enum member names.
	/// </summary>
	private const string WRITE_EXTERNAL_STORAGE = "WRITE_EXTERNAL_STORAGE";
	private const string READ_PHONE_STATE = "READ_PHONE_STATE";
	private const string ACCESS_FINE_LOCATION = "ACCESS_FINE_LOCATION";
	private const string GET_ACCOUNTS = "GET_ACCOUNTS";

	/// <summary>
	/// First fields of the messages that name no permission; only the second switch of
	/// permissionRequestCallbackInternal handles them.
	/// </summary>
	private const string ALREADY_GRANTED = "ALREADY_GRANTED";
	private const string LOWEST_VERSION = "LOWEST_VERSION";
	private const string ERROR = "ERROR";

	/// <summary>
	/// Second fields of callback messages, giving the result for the named permission.
	/// </summary>
	private const string PERMISSION_GRANTED = "PERMISSION_GRANTED";
	private const string PERMISSION_DENIED = "PERMISSION_DENIED";
	private const string PERMISSION_DONT_ASK_DENIED = "PERMISSION_DONT_ASK_DENIED";
	private const string PERMISSION_BLOCKED = "PERMISSION_BLOCKED";

	/// <summary>
	/// The GameObject name set both in Awake and in initialize.
	/// </summary>
	private const string SOLVALOR_PERMISSION_GRANTER = "NukePermissionGranter";
	
	/// <summary>
	/// Each permission has three flags, stored in PlayerPrefsX under a key equal to the property
	/// name and read as false until first set. They persist between runs, so a stored value stays
	/// until a callback overwrites it.
	/// </summary>
	public static bool isGrantedWriteExternalStoragePermission {
		get {
			return PlayerPrefsX.GetBool ("isGrantedWriteExternalStoragePermission",false);
		} 
		set { 
			PlayerPrefsX.SetBool ("isGrantedWriteExternalStoragePermission", value);

		}  
	}  
	
	public static bool isDenyWriteExternalStoragePermission {
		get {
			return PlayerPrefsX.GetBool ("isDenyWriteExternalStoragePermission",false);
		}
		set {
			PlayerPrefsX.SetBool ("isDenyWriteExternalStoragePermission", value);
		}
	}
	
	public static bool isNeverAskWriteExternalStoragePermission {
		get {
			return PlayerPrefsX.GetBool ("isNeverAskWriteExternalStoragePermission",false);
		} set { 
			PlayerPrefsX.SetBool ("isNeverAskWriteExternalStoragePermission", value);
		}
		
	}  

	public static bool isGrantedGetAccountsPermission {
		get {
			return PlayerPrefsX.GetBool ("isGrantedGetAccountsPermission",false);
		}    
		set {
			PlayerPrefsX.SetBool ("isGrantedGetAccountsPermission", value);
		}

	} 
	
	public static bool isDenyGetAccountsPermission {
		get {
			return PlayerPrefsX.GetBool ("isDenyGetAccountsPermission",false);
		}    
		set {
			PlayerPrefsX.SetBool ("isDenyGetAccountsPermission", value);
		}
	} 
	
	public static bool isNeverAskGetAccountsPermission {
		get {
			return PlayerPrefsX.GetBool ("isNeverAskGetAccountsPermission",false);
		} 
		set {
			PlayerPrefsX.SetBool ("isNeverAskGetAccountsPermission", value);
		}  
	}
	
	public static bool isGrantedReadPhoneStatePermission {
		get {
			return PlayerPrefsX.GetBool ("isGrantedReadPhoneStatePermission",false);
		} 
		set { 
			PlayerPrefsX.SetBool ("isGrantedReadPhoneStatePermission", value);
		}  

	} 
	
	public static bool isDenyReadPhoneStatePermission {
		get {
			return PlayerPrefsX.GetBool ("isDenyReadPhoneStatePermission",false);
		} 
		set { 
			PlayerPrefsX.SetBool ("isDenyReadPhoneStatePermission", value);
		}  
	} 
	
	public static bool isNeverAskReadPhoneStatePermission {
		get {
			return PlayerPrefsX.GetBool ("isNeverAskReadPhoneStatePermission",false);
		} 
		set { 
			PlayerPrefsX.SetBool ("isNeverAskReadPhoneStatePermission", value);
		} 
	} 
	
	public static bool isGrantedAccessFineLocationPermission {
		get {
			return PlayerPrefsX.GetBool ("isGrantedAccessFineLocationPermission",false);
		} 
		set     {
			PlayerPrefsX.SetBool ("isGrantedAccessFineLocationPermission", value);
		} 
	}  
	
	public static bool isDenyAccessFineLocationPermission {
		get {
			return PlayerPrefsX.GetBool ("isDenyAccessFineLocationPermission",false);
		}
		set {
			PlayerPrefsX.SetBool ("isDenyAccessFineLocationPermission", value);
		}  

	} 
	
	public static bool isNeverAskAccessFineLocationPermission {
		get {
			return PlayerPrefsX.GetBool ("isNeverAskAccessFineLocationPermission",false);
		}  
		set {
			PlayerPrefsX.SetBool ("isNeverAskAccessFineLocationPermission", value);
		} 
	}
	
	/// <summary>
	/// Maps each callback permission name to its enum number; CAMERA has no entry.
	/// </summary>
	static Dictionary<string,int> cmz = new Dictionary<string,int>(){
		{WRITE_EXTERNAL_STORAGE, (int)NukeAndroidPermission.WRITE_EXTERNAL_STORAGE},
		{READ_PHONE_STATE, (int)NukeAndroidPermission.READ_PHONE_STATE},
		{ACCESS_FINE_LOCATION, (int)NukeAndroidPermission.ACCESS_FINE_LOCATION},
		{GET_ACCOUNTS, (int)NukeAndroidPermission.GET_ACCOUNTS},
		};
		
	/// <summary>
	/// Ensures initialize has run, then asks the Java class to request the permission, passing the
	/// activity and the enum number; for example, ACCESS_FINE_LOCATION sends 2.
	/// </summary>
	public static void GrantPermission (NukeAndroidPermission permission){
		if (!initialized || instance == null) {
			initialize ();
		}
		Debug.LogError("ASK FOR PERMISSION--");
		nukePermissionGranterClass.CallStatic ("grantPermission", activity, (int)permission);
		
	}

	/// <summary>
	/// Records the permission name in Global.permissions as a '|'-terminated entry, then asks Java
	/// for the current status. Contains is a substring test, so the entry is added once: from an
	/// empty string, CAMERA gives 'CAMERA|', and a second call leaves it unchanged. Any exception
	/// from the string work, such as a null Global.permissions, is logged, and the Java call still
	/// runs.
	/// </summary>
	public static void GrantPermissionStatus (NukeAndroidPermission permission){
		if (!initialized || instance == null) {
			initialize ();
		}
		try{
		if(!Global.permissions.Contains( permission.ToString()))
		Global.permissions = Global.permissions + permission.ToString()+"|";
		}catch(System.Exception e){Debug.Log("Exception:  "+e.Message);}
		nukePermissionGranterClass.CallStatic ("getPermissionStatus", activity, (int)permission);
		
	}
	
	
	/// <summary>
	/// The first component to wake becomes the shared instance; later ones keep running but are not
	/// stored. Every one is renamed to the constant.
	/// </summary>
	public void Awake(){
		if (instance == null) {
			instance = this;
		}
		if (this.name!=SOLVALOR_PERMISSION_GRANTER) {
			this.name = SOLVALOR_PERMISSION_GRANTER;
		}

	}
	
	/// <summary>
	/// Creates a host GameObject only when no instance exists; AddComponent runs Awake, which
	/// already sets instance, and the assignment repeats it. The Java class and activity are
	/// fetched on every call, and initialized is set last, so a failure in the Java lookups leaves
	/// it false and the next request tries again.
	/// </summary>
	static void initialize(){
		if (instance == null) {
			GameObject go = new GameObject ();
			instance = go.AddComponent<NukePermissionGranter> ();
			go.name = SOLVALOR_PERMISSION_GRANTER;
		}
		nukePermissionGranterClass = new AndroidJavaClass ("com.solvalor.android.PermissionManager");
		AndroidJavaClass unityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
   		activity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
    	initialized = true;
	}
	
	/// <summary>
	/// Handles a status report of the form NAME:RESULT. For example,
	/// 'GET_ACCOUNTS:PERMISSION_DENIED' sets granted false, denied true and
	/// Global.getAccountPermissionStatus to 'denied'. The raw message is kept in status. An unknown
	/// first field or result changes nothing, but a known permission name must be followed by a
	/// colon and a second field.
	/// </summary>
	private void permissionRequestStatusCallbackInternal(string message){
		string[] split = message.Split (':');

		status=message;
		switch (split [0]) {
		case WRITE_EXTERNAL_STORAGE:
			switch(split [1]){
			case PERMISSION_GRANTED:
				isGrantedWriteExternalStoragePermission=true;
				isDenyWriteExternalStoragePermission = false;
				Global.writePermissionStatus="accepted";
				break;
			case PERMISSION_DENIED:
				isGrantedWriteExternalStoragePermission=false;
				isDenyWriteExternalStoragePermission = true;
				Global.writePermissionStatus="denied";
				break;
			// A blocked write permission clears all three of its flags and reports 'denied'.
			case PERMISSION_BLOCKED:
				isGrantedWriteExternalStoragePermission = false;
				isDenyWriteExternalStoragePermission = false;
				isNeverAskWriteExternalStoragePermission = false;
				Global.writePermissionStatus="denied";
				break;
			}
			break;
			
			case READ_PHONE_STATE:
			switch(split [1]){
			case PERMISSION_GRANTED:
				isGrantedReadPhoneStatePermission=true;
				isDenyReadPhoneStatePermission = false;
				break;
			case PERMISSION_DENIED:
				isGrantedReadPhoneStatePermission=false;
				isDenyReadPhoneStatePermission = true;
				break;
			// Blocked clears both granted and denied, and sets never-ask only when
			// ServerDataHandler.gameSession exceeds 1. In session 1 the stored never-ask value
			// stays as it is; in session 2 it becomes true.
			case PERMISSION_BLOCKED:
				isGrantedReadPhoneStatePermission = false;
				isDenyReadPhoneStatePermission = false;
				if(ServerDataHandler.gameSession >1){
					isNeverAskReadPhoneStatePermission = true;}
				break;
			}
			break;		
			
			case ACCESS_FINE_LOCATION:
			switch(split [1]){
			case PERMISSION_GRANTED:
				isGrantedAccessFineLocationPermission=true;
				isDenyAccessFineLocationPermission=false;
				break;
			case PERMISSION_DENIED:
				isGrantedAccessFineLocationPermission=false;
				isDenyAccessFineLocationPermission=true;
				break;
			// Same session rule as for READ_PHONE_STATE.
			case PERMISSION_BLOCKED:
				isGrantedAccessFineLocationPermission = false;
				isDenyAccessFineLocationPermission = false;
				if(ServerDataHandler.gameSession >1){
					isNeverAskAccessFineLocationPermission = true;}
				break;
			}
			break;

			case GET_ACCOUNTS:
			switch(split [1]){
			case PERMISSION_GRANTED:
				isGrantedGetAccountsPermission=true;
				isDenyGetAccountsPermission=false;
				Global.getAccountPermissionStatus="accepted";
				break;
			case PERMISSION_DENIED:
				isGrantedGetAccountsPermission=false;
				isDenyGetAccountsPermission=true;
				Global.getAccountPermissionStatus="denied";
				break;
			// Reports 'denied' in Global whatever the session, then applies the same session rule
			// as the other permissions.
			case PERMISSION_BLOCKED:
				isGrantedGetAccountsPermission = false;
				isDenyGetAccountsPermission = false;
				Global.getAccountPermissionStatus="denied";
				if(ServerDataHandler.gameSession >1){
					isNeverAskGetAccountsPermission = true;}
				break;
			}
			break;
		}
		
	}
	

	/// <summary>
	/// Handles the result of a request. Two independent switches read the first field: the first
	/// handles permission names (NAME:RESULT), the second handles the ALREADY_GRANTED,
	/// LOWEST_VERSION and ERROR forms. Their cases differ, so only one of them acts on any message.
	/// Unlike the status handler, this method never sets the denied flags.
	/// </summary>
	private void permissionRequestCallbackInternal(string message){

		string[] split = message.Split (':');


		switch (split [0]) {
		case WRITE_EXTERNAL_STORAGE:
			// Only granted and plain denied clear ServerDataHandler.shouldWaitForLoad. The
			// don't-ask result leaves it as it is and opens the extra permission popup, but only
			// when both ServerDataHandler.instance and its popup exist.
			if(split [1] == PERMISSION_GRANTED){
				isGrantedWriteExternalStoragePermission=true;
				isNeverAskWriteExternalStoragePermission = false;
				Global.writePermissionStatus="accepted";
				ServerDataHandler.shouldWaitForLoad=false;
			}
			else if(split [1] == PERMISSION_DENIED){
				isGrantedWriteExternalStoragePermission=false;
				Global.writePermissionStatus="denied";
				ServerDataHandler.shouldWaitForLoad=false;
			}
			else if(split [1] == PERMISSION_DONT_ASK_DENIED){
				isGrantedWriteExternalStoragePermission = false;
				isNeverAskWriteExternalStoragePermission = true;
				if(ServerDataHandler.instance!=null && ServerDataHandler.instance.additionalPermissionPopup!=null){
					ServerDataHandler.instance.EnablePermisisonAdditionalPopup();
				}
				Global.writePermissionStatus="denied";
			}
			break;

				case READ_PHONE_STATE:
			if(split [1] == PERMISSION_GRANTED){
				isGrantedReadPhoneStatePermission=true;
				isNeverAskReadPhoneStatePermission = false;
			}
			else if(split [1] == PERMISSION_DENIED){
				isGrantedReadPhoneStatePermission=false;
			}
			else if(split [1] == PERMISSION_DONT_ASK_DENIED){
				isGrantedReadPhoneStatePermission=false;
				isNeverAskReadPhoneStatePermission = true;
			}
			break;

				case ACCESS_FINE_LOCATION:
			if(split [1] == PERMISSION_GRANTED){
				isGrantedAccessFineLocationPermission=true;
				isNeverAskAccessFineLocationPermission = false;
			}
			else if(split [1] == PERMISSION_DENIED){
				isGrantedAccessFineLocationPermission=false;
			}
			else if(split [1] == PERMISSION_DONT_ASK_DENIED){
				isGrantedAccessFineLocationPermission=false;
				isNeverAskAccessFineLocationPermission = true;
			}
			break;

			case GET_ACCOUNTS:
			if(split [1] == PERMISSION_GRANTED){
				isGrantedGetAccountsPermission=true;
				isNeverAskGetAccountsPermission = false;
				Global.getAccountPermissionStatus="accepted";
			}
			else if(split [1] == PERMISSION_DENIED){
				isGrantedGetAccountsPermission=false;
				Global.getAccountPermissionStatus="denied";
			}
			else if(split [1] == PERMISSION_DONT_ASK_DENIED){
				isGrantedGetAccountsPermission=false;
				isNeverAskGetAccountsPermission = true;
				Global.getAccountPermissionStatus="denied";
			}
			break;
		}

			// For example, 'ALREADY_GRANTED:PERMISSION_GRANTED:ACCESS_FINE_LOCATION' sets that
			// permission's granted flag and clears never-ask. This form needs a third field; a
			// third field that names no known permission changes only status.
			switch (split [0]) {
			case ALREADY_GRANTED:
				if(split [1] == PERMISSION_GRANTED){
					status="ALREADY_GRANTEDPERMISSION_GRANTED";
					switch(split [2]){
					case WRITE_EXTERNAL_STORAGE:
						isGrantedWriteExternalStoragePermission=true;
		 				isNeverAskWriteExternalStoragePermission=false;
		 				break;
					case READ_PHONE_STATE:
		 				isGrantedReadPhoneStatePermission = true;
		 				isNeverAskReadPhoneStatePermission = false;
		 				break;
		 			case ACCESS_FINE_LOCATION:
		 				isGrantedAccessFineLocationPermission = true;
		 				isNeverAskAccessFineLocationPermission = false;
		 				break;
		 			case GET_ACCOUNTS:
						isGrantedGetAccountsPermission = true;
		 				isNeverAskGetAccountsPermission = false;
		 				break;
		 			}
		 			
		 		}
		 		break;
		 	// A LOWEST_VERSION grant marks the four permissions that have flags as granted; their
		 	// denied and never-ask flags stay as stored.
		 	case LOWEST_VERSION:
		 		if(split [1] == PERMISSION_GRANTED){
		 			status="LOWEST_VERSIONPERMISSION_GRANTED";
		 			isGrantedWriteExternalStoragePermission = true;
					isGrantedReadPhoneStatePermission = true;
					isGrantedAccessFineLocationPermission = true;
					isGrantedGetAccountsPermission = true;
				
		 		}
		 		break;
		 	// Only ERROR:PERMISSION_DENIED raises showPermissionPopup; other error results change
		 	// nothing.
		 	case ERROR:
		 		if(split [1] == PERMISSION_DENIED){
		 			showPermissionPopup = true;
		 			status="ERRORPERMISSION_DENIED";
		 		}
		 		break;
		 }
		 
	}
	

}
