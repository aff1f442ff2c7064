/*
 * Raises gift outcome events by name: code that handles a reply passes an event name plus
 * arguments to RaiseEvent, which picks the matching static event and invokes its subscribers with
 * those arguments in order.
 */
using System;
using System.Collections.Generic;

using Miveria;

namespace Miveria.Events
{
	/// <summary>
	/// Static event hub for gift replies. Every event ends with the request TAG; a failure carries
	/// the failed response as a PBException.
	/// </summary>
	public class Gifts
	{
		public static event Action<List<PBGiftRequest>, string> OnListGiftsSuccess;
		public static event Action<PBException, string> OnListGiftsFailed;
		public static event Action<PBGiftRequest, Dictionary<string, object>, string> OnNewGiftRequestSuccess;
		public static event Action<PBException, string> OnNewGiftRequestFailed;
		public static event Action<PBGiftRequest, bool, string> OnGiftReplySuccess;
		public static event Action<PBException, string> OnGiftReplyFailed;
		public static event Action<IList<PBUser>, string> OnSendGiftsSuccess;
		public static event Action<PBException, string> OnSendGiftsFailed;

		/// <summary>
		/// The name must equal an event name exactly, because the switch compares case-sensitively;
		/// an unknown name, or an event with no subscribers, leaves handler null and the call does
		/// nothing.
		/// </summary>
		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			Delegate handler = null;
			switch (event_name)
			{
				case "OnListGiftsSuccess": handler = OnListGiftsSuccess; break;
				case "OnListGiftsFailed": handler = OnListGiftsFailed; break;
				case "OnNewGiftRequestSuccess": handler = OnNewGiftRequestSuccess; break;
				case "OnNewGiftRequestFailed": handler = OnNewGiftRequestFailed; break;
				case "OnGiftReplySuccess": handler = OnGiftReplySuccess; break;
				case "OnGiftReplyFailed": handler = OnGiftReplyFailed; break;
				case "OnSendGiftsSuccess": handler = OnSendGiftsSuccess; break;
				case "OnSendGiftsFailed": handler = OnSendGiftsFailed; break;
			}
			// DynamicInvoke checks args against the delegate's signature only at run time, so a
			// wrong count or wrong type throws here instead of failing at compile time.
			if (handler != null)
				handler.DynamicInvoke(args);
		}
	}
}
