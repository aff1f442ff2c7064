/*
 * Posts a message to a clan for a sender. The sender's mode and id go in as fields and the message
 * dictionary is serialized to JSON as one msg field; Execute adds these before the base runs.
 */
using System;
using System.Collections.Generic;

using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZMessagePostRequest : BaseRequest
	{
		private PBUser sender;
		private PBClanZ clan;

		private IDictionary<String, object> msg;

		public ClanZMessagePostRequest(PBUser sender,
								   PBClanZ clan,
								   IDictionary<String, object> msg,
								   String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/msg/post", TAG)
		{
			this.sender = sender;
			this.clan = clan;
			this.msg = msg;
		}

		public override string GetURL()
		{
			return string.Format(req_url,
								 clan.IdToString());
		}

		public override void Execute()
		{
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output)
		{
			BaseResponse r = new ClanZMessagePostResponse(this,
														   sender,
														   clan);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("sender:mode", sender.mode);
			AddField("sender:id", sender.id);
			// Any keys the caller puts in msg are sent inside this one field, not as separate form
			// fields.
			AddField("msg", Miveria.MiniJSON.Json.Serialize(msg));
		}
	}
}
