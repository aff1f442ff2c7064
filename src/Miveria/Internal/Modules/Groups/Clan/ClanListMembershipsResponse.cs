/*
 * Converts the server's list of pending membership requests for a clan into
 * PBClanMembershipRequest objects and hands them to OnClanMembershipRequestsRetrieved. A non-OK
 * status raises OnClanMembershipReqListingFailed instead. Each entry's user is built from its
 * nested user record, and each entry may also carry an expiry time and profile scores.
 */
using System;
using System.Collections.Generic;

using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object to ClanListMembershipsRequest
	/// </summary>
	/// <remarks>Membership requests are provided as raw data. Use <see cref="Miveria.Events.Groups.Clan"/> methods to hook to such events.</remarks>
	class ClanListMembershipsResponse : BaseResponse {
		PBUser user;
		PBClan clan;

		public ClanListMembershipsResponse(BaseRequest request, PBUser user, PBClan clan)
			: base(request) {
			this.user = user;
			this.clan = clan;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Dictionary<string,object> data = (Dictionary<string,object>)raw_data;
				List<object> jreqs = (List<object>)data ["membership_requests"];

				List<PBClanMembershipRequest> requests = new List<PBClanMembershipRequest> ();

				foreach (object jr_obj in jreqs) {
					Dictionary<string,object> jr = (Dictionary<string,object>)jr_obj;
					Dictionary<string,object> jr_user = (Dictionary<string,object>)jr ["user"];

					PBClanMembershipRequest req = new PBClanMembershipRequest ();
					// request_id must be a GUID string, because the Guid constructor throws
					// FormatException on anything else.
					req.request_id = new System.Guid((string)jr ["request_id"]);
					req.expiry_time = null;
					req.user = new PBUser (null, null);
					req.user.update_attribs (jr_user);

					object obj = null;
					bool ret_val = false;

					ret_val = jr.TryGetValue ("expiry_time",out obj);

					if (ret_val && obj!=null) {
						// The text must match DEFAULT_DATE_FORMAT exactly. It is read with the
						// invariant culture and converted to UTC, and any other text throws
						// FormatException.
						req.expiry_time = DateTime.ParseExact((string)obj,
							Miveria.PBManager.DEFAULT_DATE_FORMAT,
							System.Globalization.CultureInfo.InvariantCulture,System.Globalization.DateTimeStyles.AdjustToUniversal);
					}

					ret_val = false;
					obj = null;

					ret_val = jr_user.TryGetValue ("profile_scores", out obj);

					if (ret_val && obj!=null) {
						// Scores are attached only when the user record has a non-null
						// profile_scores entry.
						req.user.profile_scores = new Miveria.PBProfileScores (req.user);
						req.user.profile_scores.set (obj);

					}
						
					requests.Add (req);
				}

				Events.Groups.Clan.RaiseEvent ("OnClanMembershipRequestsRetrieved", clan, requests, request.TAG);


			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanMembershipReqListingFailed", new PBException (this), request.TAG);
			}
		}
	}
}
