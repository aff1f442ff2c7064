/*
 * Posts an activity of a given type to a clan on behalf of a sender. Execute fills the form fields
 * from the stored constructor arguments before handing over to the base, and
 * ClanZActivityPostResponse parses the reply with the sender and clan.
 */
using System;
using System.Collections.Generic;

using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZActivityPostRequest : BaseRequest
	{
		private PBUser sender;
		private PBClanZ clan;
		private String activity_type;
		private PBActivityRecord.Scopes[] scopes;
		private IDictionary<String, object> extra_data;

		public ClanZActivityPostRequest(PBUser sender,
								   PBClanZ clan,
								   String activity_type,
								   PBActivityRecord.Scopes[] scopes = null,
								   IDictionary<String, object> extra_data = null,
								   String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/activities", TAG)
		{
			this.sender = sender;
			this.clan = clan;
			this.activity_type = activity_type;
			this.scopes = scopes;
			this.extra_data = extra_data;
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
			BaseResponse r = new ClanZActivityPostResponse(this,
														   sender,
														   clan);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("mode", sender.mode);
			AddField("id", sender.id);
			// The type is upper-cased, so "join" and "JOIN" send the same value.
			AddField("type", activity_type.ToUpper());
			if (extra_data != null)
			{
				AddField("extra_data", Miveria.MiniJSON.Json.Serialize(extra_data));
			}
			if (scopes != null)
			{
				// Scopes become one comma-separated, lower-case list: two scopes whose names are
				// Alpha and Beta give "alpha,beta". An empty array still sends the scopes field,
				// with an empty value.
				String value = string.Empty;
				foreach (var scope in scopes)
				{
					value = value + scope.ToString().ToLower() + ",";
				}
				value = value.TrimEnd(',');
				AddField("scopes", value);
			}
		}
	}
}
