/*
 * Fetches app configuration, either for all keys or for one key, and delivers it through static
 * events. Each request passes its URL template to the base and, when output arrives, hands it to
 * FetchAppConfigResponse. The response turns the "configs" list into a key-to-data dictionary,
 * wraps it in PBAppConfig and raises OnAppConfigFetched, or raises OnAppConfigFetchFailed; both
 * carry the request TAG.
 */
using System;
using System.Collections.Generic;
using Miveria;
using Miveria.Events;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.AppConfig
{
	internal class FetchAppConfigForAllKeysRequest : BaseRequest
	{
		public FetchAppConfigForAllKeysRequest(string TAG=null) : base("config", TAG)
		{
		}

		public override string GetURL()
		{
			return req_url;
		}

		/// <summary>
		/// Returns true whether the fetch succeeded or not; the outcome is reported only through
		/// the events raised inside Parse.
		/// </summary>
		public override bool ProcessResponse(string output)
		{
			FetchAppConfigResponse response = new FetchAppConfigResponse(this);
			response.Parse(output);
			return true;
		}
	}

	internal class FetchAppConfigForKeyRequest : BaseRequest
	{
		private string key;
		public FetchAppConfigForKeyRequest(string key, string TAG=null) : base("config/{0}", TAG)
		{
			this.key = key;
		}

		public override string GetURL()
		{
			// The key is inserted as is, so the key "theme" gives "config/theme".
			return string.Format(req_url, this.key);
		}

		public override bool ProcessResponse(string output)
		{
			FetchAppConfigResponse response = new FetchAppConfigResponse(this);
			response.Parse(output);
			return true;
		}
	}

	internal class FetchAppConfigResponse : BaseResponse
	{
		public FetchAppConfigResponse(BaseRequest request) : base(request)
		{
		}

		/// <summary>
		/// The success branch reads status and raw_data as they stand after base.Parse.
		/// </summary>
		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == SERVER_RESPONSE_STATUS.SUCCESS)
			{
				Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
				Dictionary<string, object> configs = new Dictionary<string, object>();

				List<System.Object> config_list = null;
				bool found = false;
				object cfgValue = null;
				found = data.TryGetValue("configs", out cfgValue);

				// A missing or null "configs" entry still raises OnAppConfigFetched, with an empty
				// PBAppConfig.
				if(found && cfgValue != null)
				{
					config_list = (List<System.Object>)cfgValue;
					foreach(System.Object config in config_list)
					{
						Dictionary<string, object> config_data = (Dictionary<string, object>)config;
						string cfg_key = (string)config_data["cfg_key"];
						System.Object cfg_data = config_data["cfg_data"];
						// Dictionary.Add throws ArgumentException on a repeated cfg_key, so a list
						// that names "a" twice stops before any event is raised.
						configs.Add(cfg_key, cfg_data);
					}
				}

				PBAppConfig appconfig = new PBAppConfig(configs);
				Miveria.Events.AppConfig.RaiseEvent("OnAppConfigFetched", appconfig, request.TAG);
			}
			else
			{
				Miveria.Events.AppConfig.RaiseEvent("OnAppConfigFetchFailed", (PBException)this, request.TAG);
			}
		}
	}
}

namespace Miveria.Events
{
	public class AppConfig
	{
		public static event System.Action<PBAppConfig, string> OnAppConfigFetched;
		public static event System.Action<PBException, string> OnAppConfigFetchFailed;

		/// <summary>
		/// The args must match the target delegate: a PBAppConfig or a PBException, followed by the
		/// TAG string.
		/// </summary>
		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			switch (event_name)
			{
				case "OnAppConfigFetched":
					if (OnAppConfigFetched != null)
						OnAppConfigFetched.DynamicInvoke(args);
					break;

				case "OnAppConfigFetchFailed":
					if (OnAppConfigFetchFailed != null)
						OnAppConfigFetchFailed.DynamicInvoke(args);
					break;
			}
		}
	}
}
