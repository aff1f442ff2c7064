/*
 * Sets up AWS Mobile Analytics with Cognito identity-pool credentials and exposes one scene-wide
 * instance for recording custom events. Awake registers the first instance and keeps it across
 * scene loads. When AnalyticsManager.enableAmazonAnalytics is set, Start configures the SDK,
 * builds credentials from IdentityPoolId and the Cognito region, and gets the manager for appId in
 * the analytics region. SendAmazonEvent then forwards events to that manager, and
 * isAmazonInitialized tells other code whether Start has finished that setup.
 */
using System.Collections.Generic;
using UnityEngine;
using Amazon.CognitoIdentity;
using Amazon.MobileAnalytics;
using Amazon.MobileAnalytics.MobileAnalyticsManager;
using Amazon;
using Amazon.Runtime;

public class AWSAnalytics : MonoBehaviour {
	
	public string IdentityPoolId;
	public string appId;
	
	/// <summary>
	/// Both region fields hold system names such as "us-east-1", editable in the Inspector; the
	/// private properties below resolve them with RegionEndpoint.GetBySystemName on every access.
	/// </summary>
	public string CognitoIdentityRegion = RegionEndpoint.USEast1.SystemName;
	public string AnalyticsRegion = RegionEndpoint.USEast1.SystemName;
	
	
	private RegionEndpoint _CognitoIdentityRegion
	{
		get { return RegionEndpoint.GetBySystemName(CognitoIdentityRegion); }
	}
	
	private RegionEndpoint _AnalyticsRegion
	{
		get { return RegionEndpoint.GetBySystemName(AnalyticsRegion); }
	}
	
	
	public MobileAnalyticsManager analyticsManager;
	
	CognitoAWSCredentials _credentials;

	private CustomEvent customEvent;
	
	/// <summary>
	/// Returns the instance registered in Awake, or searches the scene when it is read before any
	/// Awake has run.
	/// </summary>
	public static AWSAnalytics instance
	{
		get
		{
			if(_instance == null)
				_instance = (AWSAnalytics)FindObjectOfType(typeof(AWSAnalytics));
			
			return _instance;
		}
	}
	private static AWSAnalytics _instance;

	void Awake() {
		// Only the first instance registers itself and survives scene loads; later copies stay
		// alive but never become the instance.
		if (_instance == null) {
			_instance = this;
			DontDestroyOnLoad(this);
		}
	}
	public static bool isAmazonInitialized;
	// Use this for initialization
	void Start () {
		// Nothing here runs unless AnalyticsManager.enableAmazonAnalytics is set; otherwise
		// analyticsManager stays null and isAmazonInitialized stays false.
		if (AnalyticsManager.enableAmazonAnalytics) {
			Amazon.UnityInitializer.AttachToGameObject(this.gameObject);
			
			// The HTTP client option is set before the credentials and the manager are created, so
			// their requests go through UnityWebRequest.
			AWSConfigs.HttpClient = AWSConfigs.HttpClientOption.UnityWebRequest;
			
			_credentials = new CognitoAWSCredentials(IdentityPoolId, _CognitoIdentityRegion);
			
			// GetOrCreateInstance returns the existing manager for the same appId instead of
			// building a second one.
			analyticsManager = MobileAnalyticsManager.GetOrCreateInstance(appId, _credentials, _AnalyticsRegion);

			isAmazonInitialized = true;
		}
	}
	
	//for use when sending event
	public void SendAmazonEvent(CustomEvent eventName){
		// analyticsManager is only assigned in Start when analytics is enabled, so callers check
		// isAmazonInitialized before sending.
		analyticsManager.RecordEvent(eventName);
	}
	
	
	private void PrintDictWithAttributesAndMatrices(CustomEvent eventName){
		Dictionary<string, string> attributes = eventName.AllAttributes as Dictionary<string, string> ;
		if (attributes.Count > 0) {
			foreach(KeyValuePair<string, string> entry in attributes){
			}
		}
		
		Dictionary<string, double> matrices = eventName.AllMetrics as Dictionary<string, double> ;
		if (matrices.Count > 0) {
			foreach(KeyValuePair<string, double> entry in matrices){
			}
		}
	}
	
	
	private void DeleteDictWithAttributesAndMatrices(CustomEvent eventName){
		
		Dictionary<string, string> attributes = eventName.AllAttributes as Dictionary<string, string>;
		if (attributes.Count > 0) {
			// The keys are copied into a new list first, because removing entries from a
			// Dictionary while enumerating it throws InvalidOperationException.
			foreach(string key in new List<string>(attributes.Keys)){
				eventName.AllAttributes.Remove(key);
			}
		}
		
		Dictionary<string, double> matrices = eventName.AllMetrics as Dictionary<string, double>;
		
		if (matrices.Count > 0) {
			foreach(string key in new List<string>(matrices.Keys)){
				eventName.AllMetrics.Remove(key);
			}
		}
		PrintDictWithAttributesAndMatrices(eventName);
	}
}
