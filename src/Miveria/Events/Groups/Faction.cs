/*
 * Raises faction outcome events by name in the same way as the gift hub. Callers pass the event
 * name followed by that event's arguments, ending with the request tag, and RaiseEvent routes them
 * to the matching static event. Success events carry the user and faction involved, and every
 * failure event carries a PBException and the tag.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Groups;

namespace Miveria.Events.Groups
{
	/// <summary>
	/// Static event hub for faction replies. Every event ends with the request TAG; a failure
	/// carries the failed response as a PBException.
	/// </summary>
	public class Faction
	{
		public static event Action<List<PBFaction>, string> OnFactionListRetrieved;
		public static event Action<PBException, string> OnFactionListFailed;
		public static event Action<PBFaction, string> OnFactionDetailsRetrieved;
		public static event Action<PBException, string> OnFactionDetailsFailed;
		/// <summary>
		/// Join, leave, activity-post and message-post successes share one signature (user,
		/// faction, tag), so a single handler method can subscribe to any of them.
		/// </summary>
		public static event Action<PBUser, PBFaction, string> OnFactionJoined;
		public static event Action<PBException, string> OnFactionJoinFailed;
		public static event Action<PBUser, PBFaction, string> OnFactionLeft;
		public static event Action<PBException, string> OnFactionLeaveFailed;
		public static event Action<PBFaction, List<PBActivityRecord>, string> OnFactionActivityFeedRetrieved;
		public static event Action<PBException, string> OnFactionActivityFeedFailed;
		public static event Action<PBUser, PBFaction, string> OnFactionActivityPosted;
		public static event Action<PBException, string> OnFactionActivityPostFailed;
		public static event Action<PBUser, PBFaction, string> OnFactionMsgPosted;
		public static event Action<PBException, string> OnFactionMsgPostFailed;

		/// <summary>
		/// The subscribers are read once into handler, and delegates are immutable, so a subscriber
		/// that unsubscribes during the call does not stop the captured invocation list from
		/// running.
		/// </summary>
		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			Delegate handler = null;
			switch (event_name)
			{
				case "OnFactionListRetrieved": handler = OnFactionListRetrieved; break;
				case "OnFactionListFailed": handler = OnFactionListFailed; break;
				case "OnFactionDetailsRetrieved": handler = OnFactionDetailsRetrieved; break;
				case "OnFactionDetailsFailed": handler = OnFactionDetailsFailed; break;
				case "OnFactionJoined": handler = OnFactionJoined; break;
				case "OnFactionJoinFailed": handler = OnFactionJoinFailed; break;
				case "OnFactionLeft": handler = OnFactionLeft; break;
				case "OnFactionLeaveFailed": handler = OnFactionLeaveFailed; break;
				case "OnFactionActivityFeedRetrieved": handler = OnFactionActivityFeedRetrieved; break;
				case "OnFactionActivityFeedFailed": handler = OnFactionActivityFeedFailed; break;
				case "OnFactionActivityPosted": handler = OnFactionActivityPosted; break;
				case "OnFactionActivityPostFailed": handler = OnFactionActivityPostFailed; break;
				case "OnFactionMsgPosted": handler = OnFactionMsgPosted; break;
				case "OnFactionMsgPostFailed": handler = OnFactionMsgPostFailed; break;
			}
			// An exception thrown by a subscriber reaches the caller wrapped in a
			// TargetInvocationException, and later subscribers in the list are not called.
			if (handler != null)
				handler.DynamicInvoke(args);
		}
	}
}
