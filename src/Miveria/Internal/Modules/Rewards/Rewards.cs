/*
 * Posts a reward activity for a user and collects the rewards the server returns.
 * FetchRewardsRequest adds the activity fields, optional JSON extra data and a nonce. It then
 * signs the sorted fields with HMAC-SHA256, using a key built from the app id, the secret key and
 * the nonce. FetchRewardsResponse builds a PBRewardEntry for each returned reward through
 * Utils.parse_reward_entry and hands each entry's items to Events.Rewards.ProcessRewards. It then
 * raises OnRewardsFetched with the activity, the list and the TAG.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Rewards
{
	/////////////////////////////////////////////////////////////////////

	/**
	 *  REQUEST CLASSES
	 */
	 
	class FetchRewardsRequest : BaseRequest
	{
		PBUser user;
		PBRewardActivity reward_activity;
		
		///////////////////

		public FetchRewardsRequest(PBRewardActivity activity, string TAG=null) : 
			base(REQ_TYPE.HTTP_POST, "rewards/user/{0}/{1}/activity", TAG)
		{
			this.reward_activity = activity;
			// The user comes from the activity, so the URL always targets the activity's owner.
			this.user = this.reward_activity.user;
		}

		///////////////////

		public override string GetURL()
		{
			return string.Format(this.req_url, this.user.mode, this.user.id);
		}
		
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output)
		{
			FetchRewardsResponse resp = new FetchRewardsResponse(this, this.reward_activity);
			resp.Parse(output);
			
			return true;
		}
		
		///////////////////
		///////////////////
		
		private void populate_fields()
		{
			AddField("activity", reward_activity.activity_name);
			AddField("field", reward_activity.activity_field);
			AddField("value", reward_activity.activity_field_value);
			
			//json object as string
			if (reward_activity.activity_extra_data != null)
			{
				// The extra data is sent as one JSON string field, and only when it is present.
				var s = Json.Serialize(reward_activity.activity_extra_data);
				AddField("extra_data", s);
			}
			// The same nonce is sent as a field and also mixed into the signing key, so both uses
			// must share this one value.
			var nonce = Timer.ConvertToUnixTime(DateTime.UtcNow);
			AddField("nonce", nonce.ToString());
			
			//compute the signature using given algorithm
			var sign = compute_signature(nonce);
			// These fields are added after compute_signature has read fields, so neither signature
			// nor signature_algo is part of the signed text.
			AddField("signature", sign);
			AddField("signature_algo", "sha256");
		}
		
		private string compute_signature(long nonce, bool b64=true)
		{
			var sorted_keys = fields.Keys.ToList();
			// List.Sort with no comparer orders strings with the default, culture-sensitive
			// comparer. The signed text follows that order.
			sorted_keys.Sort();
		
			//build up key string
			var key = string.Format("{0}:{1}:{2}",
					PBManager.instance.app_id,
					PBManager.instance.secret_key,
					nonce);
			
			//build up signing string from all the field key/value pairs
			var text = string.Empty;
			// Every value of every key is added, with a trailing ampersand. For example, fields
			// activity=[login] and value=[5] give "activity=login&value=5&".
			foreach(var k in sorted_keys)
			{
				var values = fields[k];
				
				foreach(var v in values)
				{
					text += string.Format("{0}={1}&", k, v);
				}
			}
			
			//signature
			var hmacsha256 = new HMACSHA256(Encoding.UTF8.GetBytes(key));
			var stream = new MemoryStream(Encoding.UTF8.GetBytes(text));
			// Each of the 32 hash bytes becomes two lowercase hex characters, so the string is 64
			// characters long.
			var sign_hex_str = hmacsha256.ComputeHash(stream).Aggregate(string.Empty, 
				(s, e) => s + string.Format("{0:x2}", e), s => 
				s);
				
			//2nd stage
			var sign_b64 = Encoding.ASCII.GetBytes(sign_hex_str);
			// The hex text is Base64-encoded, not the raw hash. Its 64 ASCII bytes become 88
			// Base64 characters, ending in "==".
			var sign_b64_str = Convert.ToBase64String(sign_b64);

			Console.WriteLine(string.Format("Hex: {0}, B64: {1}", sign_hex_str, sign_b64_str));
			return sign_b64_str;
		}
	};
}



////////////////////////
////////////////////////
////////////////////////
////////////////////////

namespace Miveria.Internal.Modules.Rewards
{
	/////////////////////////////////////////////////////////////////////

	/**
	 *  RESPONSE CLASSES
	 */
	 
	class FetchRewardsResponse : BaseResponse
	{
		PBRewardActivity activity;
		
		///////////////////

		public FetchRewardsResponse(BaseRequest request, PBRewardActivity activity) : base(request)
		{
			this.activity = activity;
		}

		///////////////////

		public override void Parse(string output)
		{
			//parse base response
			base.Parse(output);
			
			//returned rewards list
			var rewards = new List<PBRewardEntry>();
			
			//check for base response
			if (status == 0)
			{
				var data = raw_data as Dictionary<string, object>;
				
				bool found;
				object have_rewards;
				
				//check for returned rewards
				found = data.TryGetValue("rewards", out have_rewards);
				// If "rewards" is missing, null or not a list, the list stays empty, but
				// OnRewardsFetched still fires.
				if (found && have_rewards != null)
				{
					var raw_rewards = have_rewards as List<object>;
					if (raw_rewards != null) 
					{
						foreach(var raw_reward in raw_rewards)
						{
							var reward_obj = raw_reward as Dictionary<string, object>;							
							PBRewardEntry entry = new PBRewardEntry();
							Utils.parse_reward_entry(reward_obj, ref entry);
						    // Each entry's items reach ProcessRewards subscribers before the entry
						    // is added to the list returned to OnRewardsFetched listeners.
						    Events.Rewards.ProcessRewards(entry.reward_items);
							rewards.Add(entry);
						}
					}
				}
				
				//dispatch event
				Events.Rewards.RaiseEvent("OnRewardsFetched", 
					activity, 
					rewards,
					request.TAG);
			}
			else
			{
				//if we fail, notify listeners of failure
				Events.Rewards.RaiseEvent("OnRewardsFetchFailed", 
					(PBException)this, 
					request.TAG);
			}
		}
	}
	
	//
	
	class Utils
	{
	    public static void parse_reward_entry(IDictionary<string, object> reward_obj, ref PBRewardEntry entry)
		{
			Dictionary<string, object> processed=null;
			Dictionary<string, object> reward_items=null;
			
			// The id and name are required. A missing key throws KeyNotFoundException, and a null
			// or badly formed id makes the Guid constructor throw.
			entry.id = new Guid(reward_obj["id"] as string);
			entry.name = reward_obj["name"] as string;

			bool found;
			object opt_field;

			found = reward_obj.TryGetValue("description", out opt_field);
			if (found && opt_field != null)
				entry.description = reward_obj["description"] as string;

			found = reward_obj.TryGetValue("status", out opt_field);
			if (found && opt_field != null)
				entry.status = opt_field as string;
				
			found = reward_obj.TryGetValue("attribs", out opt_field);
			if (found && opt_field != null)
				entry.attribs = opt_field as Dictionary<string, object>;

			found = reward_obj.TryGetValue("processed", out opt_field);
			if (found && opt_field != null)
				processed = opt_field as Dictionary<string, object>;

			found = reward_obj.TryGetValue("reward_items", out opt_field);
			if (found && opt_field != null)
				reward_items = opt_field as Dictionary<string, object>;
			
			// Without a reward_items object the method returns here, leaving entry.reward_items as
			// it was.
			if (reward_items == null)
				return;
			
			foreach(var item in reward_items)
			{
				var state = new PBRewardState();
				// Quantities may arrive as JSON integers (long) or doubles; both convert to double.
				state.quantity = Convert.ToDouble(item.Value);
				// An item is marked as processed only when "processed" has the same key. The value
				// must be a JSON boolean for the cast to succeed.
				if (processed != null && processed.ContainsKey(item.Key))
					state.processed_on_server = (bool)processed[item.Key];

				entry.reward_items.Add(item.Key, state);
			}
		}
		
		
	};
}

/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////

namespace Miveria.Events
{
	/////////////////////////////////////////////////////////////////////
	
	/**
	 *  EVENT CLASSES
	 */
	 
	public class Rewards
	{
		public static event Action<PBRewardActivity, List<PBRewardEntry>, string> OnRewardsFetched;

		public static event Action<PBException, string> OnRewardsFetchFailed;

		///////////////////

		internal static event Action<IDictionary<string, PBRewardState>> OnProcessRewards;

		///////////////////

		static public void RaiseEvent(string event_name, params object[] args)
		{
			//invoke the matching callback with the given args
			switch (event_name)
			{
			// Only the two public events are dispatched here. OnProcessRewards is raised only
			// through ProcessRewards, and other names do nothing.
			case "OnRewardsFetched":
			    if (OnRewardsFetched != null) OnRewardsFetched.DynamicInvoke(args);
			    break;
			    
			case "OnRewardsFetchFailed":
			    if (OnRewardsFetchFailed != null) OnRewardsFetchFailed.DynamicInvoke(args);
			    break;
			}
		}

		///////////////////

		static public void ProcessRewards(IDictionary<string, PBRewardState> entry)
		{
			// The items dictionary is the single argument, which matches the OnProcessRewards
			// signature.
			if (OnProcessRewards != null)
				OnProcessRewards.DynamicInvoke(entry);
		}
	}
}
