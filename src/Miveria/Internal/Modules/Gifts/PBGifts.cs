/*
 * Builds gift requests for listing, asking, replying and sending, and parses the list and
 * new-request responses. The list request adds its paging fields in its constructor. The
 * new-request, reply and send requests add theirs in Execute just before base.Execute, so the
 * state at execution time is what gets sent. Item and user lists are serialized to JSON strings
 * with MiniJSON and sent as single fields. Responses read raw_data into PBGiftRequest objects and
 * raise events on Miveria.Events.Gifts with the request TAG.
 */
using System;
using System.Collections.Generic;
using Miveria.MiniJSON;

namespace Miveria.Internal.Modules.Gifts
{
	
	#region ====================================================== REQUEST

	#region Gift list requests

	internal class ListGiftsRequest : BaseRequest
	{
		PBUser user;
		SortOrder sort;
		int start;
		int limit = 100;

		public ListGiftsRequest(PBUser user, int start, int limit, SortOrder ordering = SortOrder.SORT_ASC, string TAG=null) : base("gifts/{0}/{1}/list", TAG)
		{
			this.user = user;
			this.start = start;
			this.limit = limit;
			this.sort = ordering;
			populate_fields();
		}

		public override string GetURL()
		{
			return string.Format(req_url, this.user.mode, this.user.id);
		}

		public override bool ProcessResponse(string output)
		{
			ListGiftsResponse response = new ListGiftsResponse(this, this.user, this.start, this.limit, this.sort);
			response.Parse(output);
			return true;
		}

		void populate_fields()
		{
			// Maps the two SortOrder values to "asc" and "desc"; any other value leaves sortOrder
			// null.
			string sortOrder = null;
			switch (sort)
			{
				case SortOrder.SORT_ASC:
					sortOrder = "asc";
					break;

				case SortOrder.SORT_DESC:
					sortOrder = "desc";
					break;
			}

			// For example, start 0, limit 20 and SORT_DESC send start=0, limit=20 and sort=desc.
			this.AddField("start", start.ToString());
			this.AddField("limit", limit.ToString());
			this.AddField("sort", sortOrder);
		}
	}

	#endregion

	#region New gift request

	internal class NewGiftRequest : BaseRequest
	{
		PBUser sender;
		IList<PBGiftItem> items;
		PBGiftRequestTarget request_from;
		IList<IDictionary<string, string>> specific_users;
		long expiry;
		long expiry_timestamp;
		
		public NewGiftRequest(PBUser sender, PBGiftRequestTarget request_from, IList<IDictionary<string, string>> specific_users, IList<PBGiftItem> items, long expiry, string TAG=null) : base(REQ_TYPE.HTTP_POST, "gifts/{0}/{1}/request/new", TAG)
		{
			this.sender = sender;
			this.expiry = expiry;
			this.items = items;
			this.request_from = request_from;
			this.specific_users = specific_users;
		}

		public override string GetURL()
		{
			return string.Format(req_url, this.sender.mode, this.sender.id);
		}

		/// <summary>
		/// populate_fields runs here rather than in the constructor, so the fields reflect the
		/// object's state when Execute is called and are in place before base.Execute.
		/// </summary>
		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output)
		{
			NewGiftRequestResponse response = new NewGiftRequestResponse(this, sender, items, expiry, expiry_timestamp);
			response.Parse(output);
			return true;
		}

		void populate_fields()
		{
			this.AddField("expiry", expiry.ToString());

			if (items != null)
			{
				// Items are sent as one JSON array built from each item's ToDictionary; if items
				// is null, the field is left out.
				List<IDictionary<string, object>> items_object = new List<IDictionary<string, object>>();
				foreach(PBGiftItem item in items)
				{
					items_object.Add(item.ToDictionary());
				}

				string serialized_items_object = Json.Serialize(items_object);
				this.AddField("items", serialized_items_object);
			}

			// The enum member name is lowercased, so FRIENDS is sent as "friends".
			this.AddField("request_from", request_from.ToString().ToLower());

			// A list of specific users is sent only for FRIENDS or USERS, and only when it is not
			// null; for any other target it is ignored.
			if(request_from == PBGiftRequestTarget.FRIENDS || request_from == PBGiftRequestTarget.USERS)
			{
				if (specific_users != null)
				{
					string serialized_users_object = Json.Serialize(specific_users);
					this.AddField("users", serialized_users_object);
				}
			}
		}
	}

	#endregion

	#region Gift reply request

	internal class GiftReplyRequest : BaseRequest
	{
		PBUser respondent;
		PBGiftRequest request;
		IList<PBGiftItem> items;
		bool accept = true;

		public GiftReplyRequest(PBUser respondent, PBGiftRequest request, IList<PBGiftItem> items, bool accept=true, string TAG=null) : base(REQ_TYPE.HTTP_POST, "gifts/{0}/{1}/request/reply", TAG)
		{
			this.respondent = respondent;
			this.request = request;
			this.items = items;
			this.accept = accept;
		}

		public override string GetURL()
		{
			return string.Format(req_url, this.respondent.mode, this.respondent.id);
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output)
		{
			GiftReplyResponse response = new GiftReplyResponse(this, respondent, request, items, accept);
			response.Parse(output);
			return true;
		}

		void populate_fields()
		{
			// An accept value of true sends "accept"; false sends "deny".
			string res = accept ? "accept" : "deny";

			// A null or empty request id throws from Execute before base.Execute is called, so no
			// fields are added and nothing is sent.
			if(string.IsNullOrEmpty(request.request_id))
			{
				throw new ArgumentNullException("gift request id cannot be null");
			}

			this.AddField("request_id", request.request_id);
			this.AddField("resp", res);

			if(items != null)
			{
				List<IDictionary<string, object>> items_object = new List<IDictionary<string, object>>();
				foreach (PBGiftItem item in items)
				{
					items_object.Add(item.ToDictionary());
				}
				string serialized_items_object = Json.Serialize(items_object);
				this.AddField("items", serialized_items_object);
			}
		}
	}

	#endregion

	#region Send Gifts Request
	internal class SendGiftsRequest : BaseRequest
	{
		PBUser sender;
		IList<PBGiftItem> items;
		IList<PBUser> users;
		
		public SendGiftsRequest(PBUser sender, IList<PBGiftItem> items, IList<PBUser> users, string TAG=null) : base(REQ_TYPE.HTTP_POST, "gifts/{0}/{1}/send", TAG)
		{
			this.sender = sender;
			this.users = users;
			this.items = items;
		}

		public override string GetURL()
		{
			return string.Format(req_url, this.sender.mode, this.sender.id);
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute();
		}

		public override bool ProcessResponse(string output)
		{
			SendGiftsResponse response = new SendGiftsResponse(this, sender, items, users);
			response.Parse(output);
			return true;
		}

		void populate_fields()
		{
			if (items != null)
			{
				List<IDictionary<string, object>> items_object = new List<IDictionary<string, object>>();
				foreach (PBGiftItem item in items)
				{
					items_object.Add(item.ToDictionary());
				}
				string serialized_items_object = Json.Serialize(items_object);
				this.AddField("items", serialized_items_object);
			}

			if (users != null)
			{
				List<IDictionary<string, string>> users_object = new List<IDictionary<string,string>>();
				// Every receiver must have a non-empty mode and id. The first one that fails
				// throws after "items" has been added but before "to" is added. Valid users
				// serialize as, for example, [{"mode":"guest","id":"7"}].
				foreach(PBUser user in users)
				{
					if(string.IsNullOrEmpty(user.mode))
					{
						throw new Exception("SendGiftsRequest: receiver user mode should not be empty");
					}
					if(string.IsNullOrEmpty(user.id))
					{
						throw new Exception("SendGiftsRequest: receiver user id should not be empty");
					}
					IDictionary<string, string> userObject = new Dictionary<string, string>();
					userObject.Add("mode", user.mode);
					userObject.Add("id", user.id);
					users_object.Add(userObject);
				}

				string serialized_users_object = Json.Serialize(users_object);
				this.AddField("to", serialized_users_object);
			}
		}
	}
	#endregion
	#endregion


	#region ====================================================== RESPONSE

	#region Gift list responses
	internal class ListGiftsResponse : BaseResponse
	{
		PBUser user;
		int start;
		int limit;
		SortOrder sort;

		public ListGiftsResponse(ListGiftsRequest request, PBUser user, int start, int limit, SortOrder ordering = SortOrder.SORT_ASC) : base (request)
		{
			this.user = user;
			this.start = start;
			this.limit = limit;
			this.sort = ordering;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == SERVER_RESPONSE_STATUS.SUCCESS)
			{
				List<PBGiftRequest> requests = new List<PBGiftRequest>();

				Dictionary<string, object> data = (Dictionary<string, object>)raw_data;
				// Needs a "requests" list; each element needs id, user, expiry_time and extra, or
				// an exception is thrown.
				List<System.Object> requestData = (List<System.Object>)data["requests"];
				foreach (System.Object requestItem in requestData)
				{
					PBGiftRequest req = new PBGiftRequest();
					Dictionary<string, object> requestDict = (Dictionary<string, object>)requestItem;
					req.request_id = (string)requestDict["id"];
					req.sender = new PBUser(null, null);
					
					Dictionary<string, object> userData = new Dictionary<string, object>();
					// This bit needs to change if the API itself changes
					userData["attribs"] = (Dictionary<string, object>)requestDict["user"];
					req.sender.update_attribs(userData);

					// expiry_time is itself an object, and its "timestamp" must be a boxed long
					// for the unboxing cast.
					req.expiry_timestamp = (long)((Dictionary<string, object>)requestDict["expiry_time"])["timestamp"];
					List<System.Object> itemData = (List<System.Object>)requestDict["extra"];
					req.items = new List<PBGiftItem>();
					// Each gift is added to the list before update fills it, so the items keep the
					// order of the payload.
					foreach (System.Object item in itemData)
					{
						PBGiftItem gift = new PBGiftItem();
						req.items.Add(gift);

						Dictionary<string, object> itemDataObject = (Dictionary<string, object>)item;
						gift.update(itemDataObject);
					}
					requests.Add(req);
				}

				Miveria.Events.Gifts.RaiseEvent("OnListGiftsSuccess", requests, request.TAG);
			}
			else
			{
				Miveria.Events.Gifts.RaiseEvent("OnListGiftsFailed", (PBException)this, request.TAG);
			}
		}
	}

	#endregion

	#region New gift request repsonse

	internal class NewGiftRequestResponse : BaseResponse
	{
		PBUser sender;
		IList<PBGiftItem> items;
		long expiry;
		long expiry_timestamp;

		public NewGiftRequestResponse(NewGiftRequest request, PBUser sender, IList<PBGiftItem> items, long expiry, long expiry_timestamp) : base(request)
		{
			this.sender = sender;
			this.items = items;
			this.expiry = expiry;
			this.expiry_timestamp = expiry_timestamp;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if (status == SERVER_RESPONSE_STATUS.SUCCESS)
			{
				Dictionary<string, System.Object> data = (Dictionary<string, object>)raw_data;
				Dictionary<string, System.Object> extraInfoObject = null;

				PBGiftRequest gift_request = new PBGiftRequest();
				gift_request.sender = this.sender;
				// request_id is required; the rest of the payload is optional.
				gift_request.request_id = (string)data["request_id"];

				// In case a gift was sent automatically to the intended user
				System.Object sendGiftsObject = null;
				Dictionary<string, System.Object> sendGifDataObject = null;
				// If "request" is missing or null, the event carries only the sender and id, with
				// items and expiry_timestamp left at their defaults and extra info null.
				bool found = data.TryGetValue("request", out sendGiftsObject);
				if (found && sendGiftsObject != null)
				{
					sendGifDataObject = (Dictionary<string, object>)sendGiftsObject;
				}

				if (sendGifDataObject != null)
				{
					// Gift was sent

					// Parse expiry data
					found = false;
					System.Object expiryObject = null;
					found = sendGifDataObject.TryGetValue("expiry_time", out expiryObject);
					if (found && expiryObject != null)
					{
						Dictionary<string, System.Object> json = (Dictionary<string, object>)expiryObject;
						gift_request.expiry_timestamp = (long)json["timestamp"];
					}

					// Parse gift items
					found = false;
					System.Object giftObject = null;
					found = sendGifDataObject.TryGetValue("extra", out giftObject);
					if (found && giftObject != null)
					{
						List<System.Object> json = (List<System.Object>)giftObject;
						gift_request.items = new List<PBGiftItem>();
						foreach (System.Object item in json)
						{
							PBGiftItem gift = new PBGiftItem();
							gift_request.items.Add(gift);

							Dictionary<string, object> itemJson = (Dictionary<string, object>)item;
							gift.update(itemJson);
						}
					}
					else
					{
						// Falls back to the items the caller passed in. The cast gives null for
						// null items and throws InvalidCastException for an IList that is not a
						// List, such as an array.
						gift_request.items = (List<PBGiftItem>)items;
					}

					// info about how many gifts were sent, if sent successfully
					found = false;
					System.Object extraInfo = null;
					// extra_info is read from the top-level data, not from the "request" object,
					// and only when "request" was present.
					found = data.TryGetValue("extra_info", out extraInfo);
					if (found && extraInfo != null)
					{
						extraInfoObject = (Dictionary<string, object>)extraInfo;
					}
				}
				

				// The arguments are the PBGiftRequest, the extra-info dictionary or null, and the
				// TAG.
				Miveria.Events.Gifts.RaiseEvent("OnNewGiftRequestSuccess", gift_request, extraInfoObject, request.TAG);
			}
			else
			{
				Miveria.Events.Gifts.RaiseEvent("OnNewGiftRequestFailed", (PBException)this, request.TAG);
			}
		}
	}

	#endregion

	#endregion
}
