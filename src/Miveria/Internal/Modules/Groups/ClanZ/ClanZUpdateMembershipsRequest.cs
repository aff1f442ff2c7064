/*
 * Accepts and rejects membership requests of a clan in one POST, on behalf of a user. Execute adds
 * the user's mode and id, then one JSON requests field that groups the accepted and rejected
 * request ids, then an optional role for the accepted ones. The reply goes to
 * ClanZUpdateMembershipsResponse with both lists.
 */
using System;
using System.Collections.Generic;

using Miveria;
using Miveria.Groups;
using Miveria.MiniJSON;
using Miveria.Internal.Modules.Systemz;

namespace Miveria.Internal.Modules.Groups.ClanZ
{
	internal class ClanZUpdateMembershipsRequest : BaseRequest
	{
		private PBUser user;
		private PBClanZ clan;
		private List<PBClanZMembershipRequest> accepted;
		private List<PBClanZMembershipRequest> rejected;
		private String accepted_role;

		public ClanZUpdateMembershipsRequest(PBUser user,
							   PBClanZ clan,
							   String accepted_role = null,
							   List<PBClanZMembershipRequest> accepted = null,
							   List<PBClanZMembershipRequest> rejected = null,
							   String TAG = null)
			: base(REQ_TYPE.HTTP_POST, "groups/clanz/{0}/membership/requests", TAG)
		{
			this.user = user;
			this.clan = clan;
			this.accepted = accepted;
			this.rejected = rejected;
			this.accepted_role = accepted_role;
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
			BaseResponse r = new ClanZUpdateMembershipsResponse(this,
															   user,
															   clan,
															   accepted,
															   rejected);
			r.Parse(output);
			return true;
		}

		private void populate_fields()
		{
			AddField("mode", user.mode);
			AddField("id", user.id);
			// Holds at most two groups, accepted first. For example, with one accepted request and
			// none rejected, the field is a list with a single {accept: true, request_ids: [id]}
			// entry.
			var requests = new List<Dictionary<String, Object>>();
			if (accepted != null && accepted.Count > 0)
			{
				var request_ids = new List<String>();
				foreach (var membership in accepted)
				{
					// Ids are formatted with PBManager.GUID_FORMAT_STRING, the same format the
					// join request uses for invite ids.
					request_ids.Add(membership.request_id.ToString(PBManager.GUID_FORMAT_STRING));
				}
				var _accepted = new Dictionary<String, Object>
				{
					{"accept", true},
					{"request_ids", request_ids},
				};
				requests.Add(_accepted);
			}

			if (rejected != null && rejected.Count > 0)
			{
				var request_ids = new List<String>();
				foreach (var membership in rejected)
				{
					request_ids.Add(membership.request_id.ToString(PBManager.GUID_FORMAT_STRING));
				}
				var _rejected = new Dictionary<String, Object>
				{
					{"accept", false},
					{"request_ids", request_ids},
				};
				requests.Add(_rejected);
			}
			// Sent even when both lists are null or empty, in which case the list holds no groups.
			AddField("requests", Json.Serialize(requests));

			if (!String.IsNullOrEmpty(accepted_role))
			{
				AddField("role", accepted_role);
			}
		}
	}
}
