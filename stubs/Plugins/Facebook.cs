// Stands in for the Facebook SDK for Unity (Facebook.Unity; its MiniJSON is in MiniJSON.cs). Nobody is
// logged in: FB.Init initialises on the next frame, a login answers cancelled, app requests and
// Canvas.Pay answer cancelled, and Graph API calls answer an error, each on the next frame as the SDK's
// callbacks come. App events are kept in memory (FB.LoggedAppEvents) and logged. Only a test's own
// call to FB.LogInForTest logs a user in (a later login then answers with that user's token).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod { GET, POST, DELETE }

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
	public interface IGraphResult : IResult { }
	public interface IAppRequestResult : IResult { }
	public interface IPayResult : IResult { }

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }
		public string UserId { get; private set; }
		public IEnumerable<string> Permissions { get; private set; }

		internal AccessToken(string tokenString, string userId, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			UserId = userId;
			Permissions = permissions;
		}

		public override string ToString()
		{
			return "AccessToken { UserId: " + UserId + ", Permissions: " + string.Join(",", Permissions) + " }";
		}
	}

	internal sealed class StandInResult : ILoginResult, IGraphResult, IAppRequestResult, IPayResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; set; }
		public string RawResult { get; set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }

		internal static StandInResult Cancel()
		{
			return new StandInResult { Cancelled = true, RawResult = "{\"cancelled\":true}", ResultDictionary = new Dictionary<string, object> { { "cancelled", true } } };
		}
	}

	public static class FB
	{
		static AccessToken testUser;

		/// The app events sent with LogAppEvent, oldest first.
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> LoggedAppEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

		/// <summary>
		/// The real SDK calls onHideUnity when Unity is hidden or shown; this stub never calls it
		/// and ignores authResponse.
		/// </summary>
		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			PluginRunner.Later(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null) onInitComplete();
			});
		}

		public static void ActivateApp()
		{
			Debug.Log("[Facebook stand-in] ActivateApp");
		}

		/// For tests only: logs this user in; later logins answer with the same token.
		public static void LogInForTest(string userId, params string[] permissions)
		{
			testUser = new AccessToken("standin-token-" + userId, userId, new List<string>(permissions));
			AccessToken.CurrentAccessToken = testUser;
		}

		/// <summary>
		/// The permissions are ignored here, while the real SDK asks the user for them; a test
		/// user's login hands back the list given to LogInForTest.
		/// </summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(callback);
		}

		static void LogIn(FacebookDelegate<ILoginResult> callback)
		{
			StandInResult result;
			if (testUser != null)
			{
				AccessToken.CurrentAccessToken = testUser;
				result = new StandInResult { AccessToken = testUser, RawResult = "{\"user_id\":\"" + testUser.UserId + "\"}", ResultDictionary = new Dictionary<string, object> { { "user_id", testUser.UserId } } };
			}
			else
			{
				Debug.Log("[Facebook stand-in] login cancelled: no Facebook user");
				result = StandInResult.Cancel();
			}
			Answer(callback, result);
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
			testUser = null;
		}

		/// <summary>
		/// formData is ignored and no request is made, while the real SDK sends the call to the
		/// Graph API.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Debug.Log("[Facebook stand-in] Graph API " + method + " " + query + ": no Graph API");
			string error = IsLoggedIn ? "The Graph API is not available" : "Not logged in";
			Answer(callback, new StandInResult { Error = error, RawResult = "{\"error\":{\"message\":\"" + error + "\"}}" });
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			Debug.Log("[Facebook stand-in] app request cancelled");
			Answer(callback, StandInResult.Cancel());
		}

		/// <summary>
		/// valueToSum is dropped and nothing is sent, while the real SDK passes it along with the
		/// event.
		/// </summary>
		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			LoggedAppEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters == null ? null : new Dictionary<string, object>(parameters)));
			Debug.Log("[Facebook stand-in] app event " + logEvent + (parameters == null ? "" : " " + MiniJsonCore.Serialize(parameters)));
		}

		static void Answer<T>(FacebookDelegate<T> callback, StandInResult result) where T : class, IResult
		{
			if (callback != null) PluginRunner.Later(() => callback(result as T));
		}

		public static class Canvas
		{
			public static void Pay(string product, string action = "purchaseitem", int quantity = 1, int? quantityMin = null, int? quantityMax = null, string requestId = null, string pricepointId = null, string testCurrency = null, FacebookDelegate<IPayResult> callback = null)
			{
				Debug.Log("[Facebook stand-in] payment for " + product + " cancelled: not paid");
				Answer(callback, StandInResult.Cancel());
			}
		}
	}
}
