/*
 * Reports whether clan invites were sent. After base.Parse sets the status, an OK reply raises
 * OnClanInvitesSent with the inviting user and the clan. Any other status raises
 * OnClanInvitesFailed with an exception built from this response.
 */
using Miveria.Groups;

namespace Miveria.Internal.Modules.Groups.Clan {
	/// <summary>
	/// Represents the response object to ClanInviteRequest
	/// </summary>
	class ClanInvitesResponse : BaseResponse {
		PBUser user;
		PBClan clan;

		public ClanInvitesResponse(BaseRequest request, PBUser user, PBClan clan)
			: base(request) {
			this.user = user;
			this.clan = clan;
		}

		public override void Parse(string output){
			base.Parse (output);

			if (this.status == SERVER_STATUS_CODE.OK) {
				Events.Groups.Clan.RaiseEvent ("OnClanInvitesSent", user, clan, request.TAG);
			} else {
				Events.Groups.Clan.RaiseEvent ("OnClanInvitesFailed", new PBException (this), request.TAG);
			}
		}
	}
}
