/*
 * Each reply to a gift call parses the backend's JSON with BaseResponse.Parse, then raises one
 * event on Miveria.Events.Gifts named for success or failure, always passing the request's TAG
 * last. On success it passes the gift request and accept flag, or the users sent to. On failure it
 * passes the reply itself as a PBException.
 */
using System;
using System.Collections.Generic;

using Miveria;

namespace Miveria.Internal.Modules.Gifts
{
	/// <summary>
	/// The reply to accepting or denying a gift request; only its status is read.
	/// </summary>
	internal class GiftReplyResponse : BaseResponse
	{
		PBUser respondent;
		PBGiftRequest gift_request;
		IList<PBGiftItem> items;
		bool accept;

		public GiftReplyResponse(BaseRequest request, PBUser respondent, PBGiftRequest gift_request, IList<PBGiftItem> items, bool accept) : base(request)
		{
			this.respondent = respondent;
			this.gift_request = gift_request;
			this.items = items;
			this.accept = accept;
		}

		public override void Parse(string output)
		{
			// base.Parse must run first: it sets status, and a missing or non-object reply gets
			// -1, so it raises the failed event.
			base.Parse(output);
			if (status == SERVER_RESPONSE_STATUS.SUCCESS)
				Miveria.Events.Gifts.RaiseEvent("OnGiftReplySuccess", gift_request, accept, request.TAG);
			else
				Miveria.Events.Gifts.RaiseEvent("OnGiftReplyFailed", (PBException)this, request.TAG);
		}
	}

	/// <summary>
	/// The reply to sending gifts to users; only its status is read.
	/// </summary>
	internal class SendGiftsResponse : BaseResponse
	{
		PBUser sender;
		IList<PBGiftItem> items;
		IList<PBUser> users;

		public SendGiftsResponse(BaseRequest request, PBUser sender, IList<PBGiftItem> items, IList<PBUser> users) : base(request)
		{
			this.sender = sender;
			this.items = items;
			this.users = users;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			// SUCCESS is 0, the status BaseResponse expects from a successful reply.
			if (status == SERVER_RESPONSE_STATUS.SUCCESS)
				Miveria.Events.Gifts.RaiseEvent("OnSendGiftsSuccess", users, request.TAG);
			else
				Miveria.Events.Gifts.RaiseEvent("OnSendGiftsFailed", (PBException)this, request.TAG);
		}
	}
}
