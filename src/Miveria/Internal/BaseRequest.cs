using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Miveria.MiniJSON;

namespace Miveria.Internal
{
	/// <summary>
	/// One call to the backend. req_url is a path template under PBManager.base_url that GetURL
	/// fills in; Execute sends the fields as the query (GET) or as a form (POST) on a coroutine of
	/// PBManager.instance and hands the reply body to ProcessResponse. A failed call hands it null.
	/// </summary>
	public abstract class BaseRequest
	{
		public enum REQ_TYPE
		{
			HTTP_GET,
			HTTP_POST
		}

		protected REQ_TYPE req_type;
		protected string req_url;
		public string TAG;
		// A key may repeat (order_by, query), so every key keeps a list of values.
		protected Dictionary<string, List<string>> fields = new Dictionary<string, List<string>>();

		protected BaseRequest(string url, string TAG) : this(REQ_TYPE.HTTP_GET, url, TAG)
		{
		}

		protected BaseRequest(REQ_TYPE type, string url, string TAG)
		{
			this.req_type = type;
			this.req_url = url;
			this.TAG = TAG;
		}

		public abstract string GetURL();

		public abstract bool ProcessResponse(string output);

		/// <summary>
		/// A null value is sent as an empty string.
		/// </summary>
		protected void AddField(string key, string value)
		{
			List<string> values;
			if (!fields.TryGetValue(key, out values))
			{
				values = new List<string>();
				fields.Add(key, values);
			}
			values.Add(value ?? string.Empty);
		}

		public virtual void Execute()
		{
			PBManager.instance.StartCoroutine(Send());
		}

		IEnumerator Send()
		{
			string url = PBManager.instance.base_url + GetURL();
			UnityWebRequest www;
			if (req_type == REQ_TYPE.HTTP_POST)
			{
				WWWForm form = new WWWForm();
				foreach (KeyValuePair<string, List<string>> field in fields)
				{
					foreach (string value in field.Value)
						form.AddField(field.Key, value);
				}
				// The app id goes with every call so the server can tell the apps apart.
				form.AddField("app_id", PBManager.instance.app_id);
				www = UnityWebRequest.Post(url, form);
			}
			else
			{
				string query = "?app_id=" + Uri.EscapeDataString(PBManager.instance.app_id);
				foreach (KeyValuePair<string, List<string>> field in fields)
				{
					foreach (string value in field.Value)
						query += "&" + Uri.EscapeDataString(field.Key) + "=" + Uri.EscapeDataString(value);
				}
				www = UnityWebRequest.Get(url + query);
			}
			using (www)
			{
				yield return www.SendWebRequest();
				string output = null;
				if (www.isNetworkError || www.isHttpError)
					Debug.LogError("Miveria " + url + " failed: " + www.error);
				else
					output = www.downloadHandler.text;
				ProcessResponse(output);
			}
		}
	}

	/// <summary>
	/// A reply is one JSON object: "status" (0 on success), an optional "message" on failure, and
	/// the payload keys beside them. Parse keeps the whole object in raw_data. A reply that did not
	/// arrive or is not a JSON object gets status -1.
	/// </summary>
	public class BaseResponse : PBException
	{
		public static class SERVER_RESPONSE_STATUS { public const int SUCCESS = 0; }
		public static class SERVER_STATUS_CODE { public const int OK = 0; }
		public static class REQ_STATUS { public const int OK = 0; }
		public static class BaseStates { public const int SUCCESS = 0; }
		public static class Status { public const int Success = 0; }
		public static class STATUS { public const int SUCCESS = 0; }
		public static class PBStatusCodes { public const int SUCCESSFUL = 0; }

		public BaseRequest request;
		public object raw_data;

		public BaseResponse(BaseRequest request)
		{
			this.request = request;
		}

		public virtual void Parse(string output)
		{
			Dictionary<string, object> data = Json.Deserialize(output) as Dictionary<string, object>;
			raw_data = data;
			if (data == null)
			{
				status = -1;
				message = "no reply";
				return;
			}
			object value;
			status = data.TryGetValue("status", out value) && value is long ? (int)(long)value : -1;
			if (data.TryGetValue("message", out value) && value != null)
				message = value.ToString();
		}
	}
}

namespace Miveria
{
	/// <summary>
	/// The error a failed call reports: the reply's status and message.
	/// </summary>
	public class PBException : Exception
	{
		public int status;
		protected string message;

		public PBException()
		{
		}

		public PBException(Miveria.Internal.BaseResponse response)
		{
			status = response.status;
			message = response.Message;
		}

		public override string Message
		{
			get { return message ?? ("status " + status); }
		}
	}

	public static class Timer
	{
		public static long ConvertToUnixTime(DateTime time)
		{
			return (long)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
		}
	}
}

namespace Miveria.Internal.Modules.ActivityFeed
{
	/// <summary>
	/// A feed read pages with "start" and "limit"; subclasses add their own fields after these.
	/// </summary>
	internal abstract class BaseActivityFeedRequest : BaseRequest
	{
		protected uint start;
		protected uint limit;

		protected BaseActivityFeedRequest(string url, uint start, uint limit, string TAG) : base(url, TAG)
		{
			this.start = start;
			this.limit = limit;
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		protected virtual void populate_fields()
		{
			AddField("start", start.ToString());
			AddField("limit", limit.ToString());
		}
	}
}

namespace Miveria.Internal.Modules.Systemz
{
	// The group modules import this namespace; their status names live on BaseResponse.
}

namespace Miveria.Internal.Modules.Leaderboards
{
	// Imported by the Leaderboards event hub; no leaderboard request is made here.
}
