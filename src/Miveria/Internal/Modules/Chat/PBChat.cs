/*
 * Fetches and posts chat messages for broadcast, session and peer-to-peer channels, and reports
 * results through static Chat events. The fetch request sends "since" and "limit" fields to a
 * receiver's URL. Its response merges the three message groups of the payload into one list sorted
 * by timestamp. The three post request types share a base that adds the sender and message fields
 * and passes every reply to one common response, which raises a success or failure event. Each
 * subclass constructor stores its own target before calling populate_fields, and GetURL fills the
 * template from that target.
 */
using System;
using System.Collections.Generic;
using Miveria;
using Miveria.Events;
using System.Linq;
using UnityEngine;

namespace Miveria.Internal.Modules.Chat
{
	#region ====================================================== REQUEST

	#region Chat GET requests

	internal class ChatFetchRequest : BaseRequest
	{
		PBUser receiver;
		long timestamp;
		int limit = 10;

		/// <summary>
		/// Fields are added in the constructor, so the timestamp and limit given here are the
		/// values sent.
		/// </summary>
		public ChatFetchRequest(PBUser receiver, long from_timestamp, int limit = 10, string TAG=null) : base("chat/user/{0}/{1}", TAG)
		{
			this.receiver = receiver;
			timestamp = from_timestamp;
			this.limit = limit;
			
			populate_fields();
		}

		public override string GetURL()
		{
			// A receiver with mode "guest" and id "42" gives "chat/user/guest/42".
			return string.Format(req_url, receiver.mode, receiver.id);
		}

		public override bool ProcessResponse(string output)
		{
			ChatFetchResponse response = new ChatFetchResponse(this, receiver, timestamp);
			response.Parse(output);
			return true;
		}

		void populate_fields()
		{
			this.AddField("since", this.timestamp.ToString());
			this.AddField("limit", this.limit.ToString());
		}
	}

	#endregion

	#region Chat POST requests
	/// <summary>
	/// All chat posts are HTTP POST. populate_fields is virtual and is not called here; each
	/// subclass calls it at the end of its own constructor, after assigning its own fields.
	/// </summary>
	internal abstract class BaseChatPostRequest : BaseRequest
	{
		protected PBUser sender;
		protected string msg_txt;

		public BaseChatPostRequest(string url_segment, PBUser sender, string msg, string TAG=null) : base(REQ_TYPE.HTTP_POST, url_segment, TAG)
		{
			this.sender = sender;
			this.msg_txt = msg;
		}

		/// <summary>
		/// Adds the fields "sender:mode", "sender:id" and "msg", so sender must not be null.
		/// </summary>
		public virtual void populate_fields()
		{
			this.AddField("sender:mode", sender.mode);
			this.AddField("sender:id", sender.id);
			this.AddField("msg", msg_txt);
		}

		/// <summary>
		/// Every post kind, whether P2P, session or broadcast, shares ChatPostResponse, so success
		/// and failure events do not say which kind was posted.
		/// </summary>
		public override bool ProcessResponse(string output)
		{
			ChatPostResponse response = new ChatPostResponse(this, sender);
			response.Parse(output);
			return true;
		}
	}

	internal class P2PChatPostRequest : BaseChatPostRequest
	{
		PBUser receiver;

		public P2PChatPostRequest(PBUser sender, PBUser receiver, string msg, string TAG=null) : base("chat/user/{0}/{1}/post", sender, msg, TAG)
		{
			this.receiver = receiver;
			populate_fields();
		}
		
		public override string GetURL()
		{
			// A receiver with mode "guest" and id "7" gives "chat/user/guest/7/post".
			return string.Format(req_url, receiver.mode, receiver.id);
		}
	}

	internal class SessionChatPostRequest : BaseChatPostRequest
	{
		PBSession session;

		/// <summary>
		/// Like the P2P post, this constructor calls populate_fields, so sender and msg fields are
		/// added here.
		/// </summary>
		public SessionChatPostRequest(PBUser sender, PBSession session, string msg, string TAG=null) : base("chat/session/{0}/post", sender, msg, TAG)
		{
			this.session = session;
			populate_fields();
		}

		public override string GetURL()
		{
			return string.Format(req_url, session.sess_id);
		}
	}

	internal class BroadcastChatPostRequest : BaseChatPostRequest
	{
		/// <summary>
		/// Like the session post, this constructor calls populate_fields.
		/// </summary>
		public BroadcastChatPostRequest(PBUser sender, string msg, string TAG=null) : base("chat/broadcast/post", sender, msg, TAG)
		{
			populate_fields();

		}

		public override string GetURL()
		{
			// The broadcast template has no placeholders, so it is returned unchanged.
			return req_url;
		}
	}
	#endregion
	#endregion

	#region ====================================================== RESPONSE

	#region Chat GET responses

	internal class ChatFetchResponse : BaseResponse
	{
		PBUser receiver;
		long timestamp;

		public ChatFetchResponse(ChatFetchRequest request, PBUser receiver, long from_timestamp) : base (request)
		{
			this.receiver = receiver;
			this.timestamp = from_timestamp;
		}

		public override void Parse(string output)
		{
			base.Parse(output);
			if(status == SERVER_RESPONSE_STATUS.SUCCESS)
			{
				long last_ts = 0;

				Dictionary<string, System.Object> data = (Dictionary<string, object>)raw_data;
				// Each of the broadcast, sess and p2p keys must be present as a dictionary with a
				// "msgs" list; if one is missing, an exception is thrown.
				Dictionary<string, System.Object> bcast = (Dictionary<string, object>)data["broadcast"];
				Dictionary<string, System.Object> sess = (Dictionary<string, object>)data["sess"];
				Dictionary<string, System.Object> p2p = (Dictionary<string, object>)data["p2p"];

				List<ChatMessage> msgs = new List<ChatMessage>();

				List<System.Object> bcastmsgs = (List<object>)bcast["msgs"];
				parse_bcast_msgs(ref bcastmsgs, ref msgs);
				List<System.Object> sessmsgs = (List<object>)sess["msgs"];
				parse_sess_msgs(ref sessmsgs, ref msgs);
				List<System.Object> p2pmsgs = (List<object>)p2p["msgs"];
				parse_p2p_msgs(ref p2pmsgs, ref msgs);

				// Sorts in ascending order, so the last element holds the newest timestamp.
				// Broadcast 30, session 20 and p2p 10 become 10, 20, 30, and last_ts is 30.
				// List.Sort is not stable, so messages with equal timestamps may change order.
				msgs.Sort((_a, _b) =>
				{
					return _a.timestamp.CompareTo(_b.timestamp);
				});

				if (msgs.Count > 0)
					last_ts = msgs.Last().timestamp;

				// When all three groups are empty, no event is raised at all, neither retrieved
				// nor failed.
				if(msgs.Count > 0)
					Miveria.Events.Chat.RaiseEvent("OnChatRetrieved", msgs, last_ts, request.TAG);
			}
			else
			{
				// The name "OnChatRetrievalFailed" is routed by RaiseEvent to the
				// OnChatRetrivalFailed event.
				Miveria.Events.Chat.RaiseEvent("OnChatRetrievalFailed", (PBException)this, request.TAG);
			}
		}

		/// <summary>
		/// Each broadcast entry needs msg, timestamp and a sender with mode and id. The unboxing
		/// cast needs a boxed long, so a timestamp boxed as int throws InvalidCastException.
		/// </summary>
		void parse_bcast_msgs(ref List<System.Object> bcast_msgs, ref List<ChatMessage> msg_list)
		{
			foreach(System.Object bcastmsgobj in bcast_msgs)
			{
				Dictionary <string,System.Object> msgobj = (Dictionary<string, object>)bcastmsgobj;
				ChatMessage cmsg = new ChatMessage();
				cmsg.type = ChatMsgType.BROADCAST;

				// Get message text and timestamp
				cmsg.message_text = (string)msgobj["msg"];
				cmsg.timestamp = (long)msgobj["timestamp"];

				// Get sender data
				string sender_mode = null;
				string sender_id = null;
				Dictionary<string, System.Object> sender = (Dictionary<string, object>)msgobj["sender"];
				sender_mode = (string)sender["mode"];
				sender_id = (string)sender["id"];
				cmsg.sender = new PBUser(sender_mode, sender_id);
				// The optional name and picture fields become string.Empty when they are missing,
				// null or empty. A value that is present but not a string throws on the cast.
				System.Object fname, lname, pic_url;
				sender.TryGetValue("first_name", out fname);
				sender.TryGetValue("last_name", out lname);
				sender.TryGetValue("picture_url", out pic_url);
				
				cmsg.sender._attribs.Add("first_name", String.IsNullOrEmpty( (string) fname) ? string.Empty : (string)fname);
				cmsg.sender._attribs.Add("last_name", String.IsNullOrEmpty( (string) lname) ? string.Empty : (string)lname);
				cmsg.sender._attribs.Add("picture_url", String.IsNullOrEmpty((string) pic_url) ? string.Empty : (string)pic_url);

				msg_list.Add(cmsg);
			}
		}

		/// <summary>
		/// Session data is nested one level deeper: each element is a session with "sessid" and its
		/// own "msgs" list, and that id is copied onto every one of its messages.
		/// </summary>
		void parse_sess_msgs(ref List<System.Object> sess_msgs, ref List<ChatMessage> msg_list)
		{
			foreach (System.Object sess in sess_msgs)
			{
				Dictionary<string, System.Object> sessObj = (Dictionary<string, object>)sess;
				List<System.Object> sessmsgs = (List<object>)sessObj["msgs"];
				string sess_id = (string)sessObj["sessid"];

				foreach (System.Object msgobj in sessmsgs)
				{
					Dictionary<string, System.Object> msgobjdict = (Dictionary<string, object>)msgobj;
					ChatMessage cmsg = new ChatMessage();
					cmsg.type = ChatMsgType.SESSION;

					// Get message text and timestamp
					cmsg.message_text = (string)msgobjdict["msg"];
					cmsg.session_id = sess_id;
					cmsg.timestamp = (long)msgobjdict["timestamp"];

					// Get sender data
					string sender_mode = null;
					string sender_id = null;
					Dictionary<string, System.Object> sender = (Dictionary<string, object>)msgobjdict["sender"];
					sender_mode = (string)sender["mode"];
					sender_id = (string)sender["id"];
					cmsg.sender = new PBUser(sender_mode, sender_id);
					System.Object fname, lname, pic_url;
					sender.TryGetValue("first_name", out fname);
					sender.TryGetValue("last_name", out lname);
					sender.TryGetValue("picture_url", out pic_url);

					cmsg.sender._attribs.Add("first_name", String.IsNullOrEmpty((string) fname) ? string.Empty : (string)fname);
					cmsg.sender._attribs.Add("last_name", String.IsNullOrEmpty((string) lname) ? string.Empty : (string)lname);
					cmsg.sender._attribs.Add("picture_url", String.IsNullOrEmpty((string) pic_url) ? string.Empty : (string)pic_url);

					msg_list.Add(cmsg);
				}
			}
		}

		/// <summary>
		/// Reads the same entry shape as the broadcast parser; only the message type differs.
		/// </summary>
		void parse_p2p_msgs(ref List<System.Object> p2p_msgs, ref List<ChatMessage> msg_list)
		{
			foreach (System.Object p2pmsgobj in p2p_msgs)
			{
				Dictionary<string, System.Object> msgobj = (Dictionary<string, object>)p2pmsgobj;
				ChatMessage cmsg = new ChatMessage();
				cmsg.type = ChatMsgType.P2P;

				// Get message and timestamp
				cmsg.message_text = (string)msgobj["msg"];
				cmsg.timestamp = (long)msgobj["timestamp"];

				// Get sender data
				string sender_mode = null;
				string sender_id = null;
				Dictionary<string, System.Object> sender = (Dictionary<string, object>)msgobj["sender"];
				sender_mode = (string)sender["mode"];
				sender_id = (string)sender["id"];
				cmsg.sender = new PBUser(sender_mode, sender_id);
				System.Object fname, lname, pic_url;
				sender.TryGetValue("first_name", out fname);
				sender.TryGetValue("last_name", out lname);
				sender.TryGetValue("picture_url", out pic_url);

				cmsg.sender._attribs.Add("first_name", String.IsNullOrEmpty((string)fname) ? string.Empty : (string)fname);
				cmsg.sender._attribs.Add("last_name", String.IsNullOrEmpty((string)lname) ? string.Empty : (string)lname);
				cmsg.sender._attribs.Add("picture_url", String.IsNullOrEmpty((string)pic_url) ? string.Empty : (string)pic_url);

				msg_list.Add(cmsg);
			}
		}
	}
	#endregion

	#region Chat POST resposnes

	internal class ChatPostResponse : BaseResponse
	{
		PBUser sender;
		public ChatPostResponse(BaseChatPostRequest request, PBUser sender) : base(request)
		{
			this.sender = sender;
		}

		/// <summary>
		/// A success raises an event that carries only the TAG; a failure passes the response cast
		/// to PBException along with the TAG.
		/// </summary>
		public override void Parse(string output)
		{
			base.Parse(output);
			if(status == SERVER_RESPONSE_STATUS.SUCCESS)
			{
				Miveria.Events.Chat.RaiseEvent("OnChatPostSuccess", request.TAG);
			}
			else
			{
				Miveria.Events.Chat.RaiseEvent("OnChatPostFailed", (PBException)this, request.TAG);
			}
		}
	}
	#endregion 
	#endregion
}

namespace Miveria.Events
{
	public class Chat
	{
		public static event System.Action<List<ChatMessage>, long, string> OnChatRetrieved;
		public static event System.Action<PBException, string> OnChatRetrivalFailed;
		public static event System.Action<string> OnChatPostSuccess;
		public static event System.Action<PBException, string> OnChatPostFailed;

		/// <summary>
		/// The args must fit the delegate: OnChatRetrieved takes the message list, a long last
		/// timestamp and the TAG.
		/// </summary>
		internal static void RaiseEvent(string event_name, params System.Object[] args)
		{
			switch (event_name)
			{
				case "OnChatRetrieved":
					if (OnChatRetrieved != null)
						OnChatRetrieved.DynamicInvoke(args);
					break;

				case "OnChatRetrievalFailed":
					if (OnChatRetrivalFailed != null)
						OnChatRetrivalFailed.DynamicInvoke(args);
					break;

				case "OnChatPostSuccess":
					if (OnChatPostSuccess != null)
						OnChatPostSuccess.DynamicInvoke(args);
					break;

				case "OnChatPostFailed":
					if (OnChatPostFailed != null)
						OnChatPostFailed.DynamicInvoke(args);
					break;
			}
		}
	}
}
