using System;
using System.Collections.Generic;

using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object to ClanUpdateMembershipsRequest
	/// </summary>
	class ClanUpdateMembershipsResponse : BaseResponse {
		PBUser user;
		PBClan clan;
		List<PBClanMembershipRequest> accepted;
		List<PBClanMembershipRequest> rejected;

		public ClanUpdateMembershipsResponse(BaseRequest request, PBUser user, PBClan clan, List<PBClanMembershipRequest> accepted, List<PBClanMembershipRequest> rejected)
			: base(request) {
			this.user = user;
			this.clan = clan;
			this.accepted = accepted;
			this.rejected = rejected;
		}

		/// <summary>
		/// Only requests the server lists under "failed_requests" are reported. A missing, null or
		/// empty list gives an empty failures list, and the success event still fires.
		/// </summary>
		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Dictionary<string,object> data = (Dictionary<string,object>)raw_data;
				List<PBClanMembershipRequest> failures = new List<PBClanMembershipRequest> ();
				bool rb;
				object ob;
				rb = data.TryGetValue ("failed_requests", out ob);

				if (rb && ob != null) {
					List<object> failed = (List<object>)ob;
					if (failed.Count > 0) {
						foreach (object od in failed) {
							Dictionary<string,object> f_rec = (Dictionary<string,object>)od;
							Guid req_id = new Guid ((string)f_rec ["request_id"]);
							// Failed ids are looked up in the accepted list the caller passed in,
							// then in the rejected list.
							// The matching instance is flagged in place, so the caller's own
							// objects change.
							PBClanMembershipRequest accreq = accepted.Find (x => x.request_id == req_id)
								?? rejected.Find (x => x.request_id == req_id);
							accreq.failed = true;

							bool b;
							object o;
							b = f_rec.TryGetValue ("extra", out o);

							// extra_data is set only when the failure record has a non-null
							// "extra" value.
							if (b && o != null) {
								accreq.extra_data = (Dictionary<string,object>)o;
							}

							failures.Add (accreq);
						}
					}
				}

				Events.Groups.Clan.RaiseEvent ("OnClanMembershipsUpdated", user, clan, failures, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanMembershipUpdateFailed", new PBException (this), request.TAG);
			}
		}
	}
}
