/*
 * Turns an activity-feed payload into typed activity records and reports activity outcomes through
 * static events. The response reads the raw_data dictionary it inherits from BaseResponse, takes
 * its "activities" list, and builds one PBActivityRecord per element with a private per-record
 * parser. RaiseEvent in the events class matches a string name to one of the static events and
 * invokes that event dynamically with the arguments it is given.
 */
using System;
using System.Collections.Generic;
using Miveria;
using Miveria.Events;

namespace Miveria.Internal.Modules.ActivityFeed
{
	/// <summary>
	/// Has no Parse override of its own, so ParseActivityRecords reads raw_data as it already
	/// stands.
	/// </summary>
	internal class BaseActivityFeedResponse : BaseResponse
	{
		public BaseActivityFeedResponse(BaseRequest request) : base(request)
		{
		}

		/// <summary>
		/// Reads raw_data as a dictionary and its "activities" entry as a list. A missing key
		/// throws KeyNotFoundException and a payload of another shape throws InvalidCastException.
		/// The out list is always newly allocated, so it holds records from this payload only.
		/// </summary>
		public void ParseActivityRecords(out List<PBActivityRecord> entries)
		{
			entries = new List<PBActivityRecord>();

			Dictionary<string, System.Object> data = (Dictionary<string, System.Object>)raw_data;
			List<System.Object> activityRecords = (List<System.Object>)data["activities"];
			ParseActivityRecords(ref activityRecords, ref entries);
		}

		/// <summary>
		/// Appends to entries rather than replacing it, keeping the order of data. Every element
		/// must be a dictionary or the cast throws.
		/// </summary>
		public void ParseActivityRecords(ref List<System.Object> data, ref List<PBActivityRecord> entries)
		{
			foreach (System.Object activity in data)
			{
				Dictionary<string, System.Object> activityObj = (Dictionary<string, System.Object>)activity;

				PBActivityRecord activityRecord = new PBActivityRecord();
				parse_one_activity_record(ref activityObj, ref activityRecord);

				entries.Add(activityRecord);
			}
		}

		/// <summary>
		/// Requires activity_id, activity_type, source, extra_data, creator and creation_time; any
		/// of them missing throws before the record is added to the list.
		/// </summary>
		private void parse_one_activity_record(ref Dictionary<string, System.Object> data, ref PBActivityRecord entry)
		{
			entry.id = (string)data["activity_id"];
			entry.activity_type = (string)data["activity_type"];
			entry.source = (string)data["source"];
			entry.extra_data = (Dictionary<string, System.Object>)data["extra_data"];

			Dictionary<string, System.Object> creatorObj = (Dictionary<string, object>)data["creator"];

			// is_bot accepts either a string or a bool. A string is true only if it equals "true"
			// ignoring case, so "TRUE" gives true and "yes" gives false. A missing or null value
			// leaves false, and any other type, such as a number, throws on the bool cast.
			bool is_bot = false;
			System.Object is_bot_object = null;
			bool found = false;
			found = creatorObj.TryGetValue("is_bot", out is_bot_object);
			if (found && is_bot_object != null)
			{
				if (is_bot_object.GetType() == typeof(string))
				{
					is_bot = ((string)is_bot_object).Equals("true", StringComparison.CurrentCultureIgnoreCase) ? true : false;
				}
				else
				{
					is_bot = (bool)is_bot_object;
				}
			}

			entry.creator = new PBUser(null, null);
			entry.creator.update_attribs(creatorObj);
			// Assigned after update_attribs, so the record keeps the value parsed above.
			entry.creator.is_bot = is_bot;

			// The text must match PBManager.DEFAULT_DATE_FORMAT exactly or a FormatException is
			// thrown. It is parsed with the current culture and adjusted to UTC, and creation_ts
			// is then derived from that UTC time.
			entry.creation_time = DateTime.ParseExact((string)data["creation_time"], PBManager.DEFAULT_DATE_FORMAT,null, System.Globalization.DateTimeStyles.AdjustToUniversal);
			entry.creation_ts = (ulong) Timer.ConvertToUnixTime(entry.creation_time);
		}
	}
}

namespace Miveria.Events
{
	public class ActivityFeed
	{
		public static event System.Action<List<PBActivityRecord>, string> OnAppActivityFeedRetrieved;
		public static event System.Action<PBException, string> OnAppActivityFeedFailed;

		public static event System.Action<List<PBActivityRecord>, string> OnUserActivityInboxRetrieved;
		public static event System.Action<PBException, string> OnUserActivityInboxRetrievalFailed;

		public static event System.Action<List<PBActivityRecord>, string> OnUserActivityOutboxRetrieved;
		public static event System.Action<PBException, string> OnUserActivityOutboxRetrievalFailed;

		public static event System.Action<string> OnActivityPostSucceeded;
		public static event System.Action<PBException, string> OnActivityPostFailed;

		/// <summary>
		/// The name must equal a case label exactly; an unknown name, or an event with no
		/// subscribers, does nothing. DynamicInvoke needs args to match the delegate's signature,
		/// so OnActivityPostSucceeded needs exactly one string, the TAG.
		/// </summary>
		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			switch (event_name)
			{
				case "OnAppActivityFeedRetrieved":
					if (OnAppActivityFeedRetrieved != null)
						OnAppActivityFeedRetrieved.DynamicInvoke(args);
					break;

				case "OnAppActivityFeedFailed":
					if (OnAppActivityFeedFailed != null)
						OnAppActivityFeedFailed.DynamicInvoke(args);
					break;

				case "OnUserActivityInboxRetrieved":
					if (OnUserActivityInboxRetrieved != null)
						OnUserActivityInboxRetrieved.DynamicInvoke(args);
					break;

				case "OnUserActivityInboxRetrievalFailed":
					if (OnUserActivityInboxRetrievalFailed != null)
						OnUserActivityInboxRetrievalFailed.DynamicInvoke(args);
					break;

				case "OnUserActivityOutboxRetrieved":
					if (OnUserActivityOutboxRetrieved != null)
						OnUserActivityOutboxRetrieved.DynamicInvoke(args);
					break;

				case "OnUserActivityOutboxRetrievalFailed":
					if (OnUserActivityOutboxRetrievalFailed != null)
						OnUserActivityOutboxRetrievalFailed.DynamicInvoke(args);
					break;

				case "OnActivityPostSucceeded":
					if (OnActivityPostSucceeded != null)
						OnActivityPostSucceeded.DynamicInvoke(args);
					break;

				case "OnActivityPostFailed":
					if (OnActivityPostFailed != null)
						OnActivityPostFailed.DynamicInvoke(args);
					break;
			}
		}
	}
}
