/*
 * Updates a clan's attributes on behalf of a user. The user's mode and id, plus one field per
 * attribute, are added in Execute before the base runs, and ClanZUpdateResponse gets the same
 * attributes.
 */
using System;
using System.Collections.Generic;

using Miveria.MiniJSON;
using Miveria.Groups;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZUpdateRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;
		private IDictionary<String, object> attribs;

		public ClanZUpdateRequest(PBUser user,
						 PBClanZ clan,
						 IDictionary<String, object> attribs = null,
						 String TAG = null)
			: base(REQ_TYPE.HTTP_POST,
				   "groups/clanz/{0}",
				   TAG)
		{
			this.user = user;
			this.clan = clan;
			this.attribs = attribs;
		}

		public override string GetURL() {
			return string.Format(req_url, clan.IdToString());
		}

		public override void Execute() {
			populate_fields();
			base.Execute ();
		}

		public override bool ProcessResponse(string output) {
			BaseResponse r = new ClanZUpdateResponse(this, user, clan, attribs);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("mode", user.mode);
			AddField("id", user.id);

			// A null attribs dictionary adds no attribute fields, only mode and id.
			if (attribs != null)
			{
				foreach (var p in attribs)
				{
					// String values are sent as they are and anything else as JSON text: a name
					// "Foo" goes out as Foo, while a list or dictionary arrives serialized.
					if (p.Value is String)
					{
						AddField(p.Key, (String)p.Value);
					}
					else
					{
						AddField(p.Key, Json.Serialize(p.Value));
					}
				}
			}
		}
	}
}
